<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLHisRptCondition" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLHisRptCondition</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="ckbDisable" runat="server" />
    <asp:CheckBox id="ckbEnable" runat="server" />
    <asp:CheckBox id="ckbProhibit" runat="server" />
    <input type="hidden" id="hdStartDate" runat="server" />
    <input type="hidden" id="hdStopDate" runat="server" />
    <input type="hidden" id="hdSchemaId" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtSLSchema" runat="server" />
    <asp:TextBox id="txtEmp" runat="server" />
    <input type="hidden" id="hdUnitCode" runat="server" />
    <input type="hidden" id="hdSLSchemaId" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
  </form>
</body>
</html>
