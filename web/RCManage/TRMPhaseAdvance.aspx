<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.TRMPhaseAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TRMPhaseAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPositionName" runat="server" />
    <input type="hidden" id="hdPositionId" runat="server" />
    <input type="hidden" id="hdRadioUnit" runat="server" />
    <input type="hidden" id="hdRadioPosition" runat="server" />
    <asp:TextBox id="txtApplicantName" runat="server" />
    <asp:DropDownList id="ddlPhaseType" runat="server" />
    <asp:TextBox id="txtPositionInputName" runat="server" />
    <input type="hidden" id="hdUnitCode" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:CheckBox id="cbxDisplayNoApplicant" runat="server" />
    <asp:Label id="lbTableControl" runat="server" />
  </form>
</body>
</html>
