<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.RequirementAdvanceFilter" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RequirementAdvanceFilter</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtOrgUnit" runat="server" />
    <asp:CheckBox id="chkUnCheck" runat="server" />
    <asp:CheckBox id="chkChecked" runat="server" />
    <input type="hidden" id="hdUnitIDs" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <input type="hidden" id="hdDate2" runat="server" />
    <input type="hidden" id="hdType" runat="server" />
    <asp:CheckBox id="chkApproving" runat="server" />
  </form>
</body>
</html>
