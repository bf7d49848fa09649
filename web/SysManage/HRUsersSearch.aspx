<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.HRUsersSearch" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HRUsersSearch</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtEmployees" runat="server" />
    <asp:TextBox id="txtPositions" runat="server" />
    <asp:TextBox id="txtUnits" runat="server" />
    <input type="hidden" id="hdSelectedUnitIds" runat="server" />
    <input type="hidden" id="hdSelectedEmployeeIds" runat="server" />
    <input type="hidden" id="hdSelectedPositionIds" runat="server" />
    <input type="hidden" id="hdSStartDate" runat="server" />
    <input type="hidden" id="hdSEndDate" runat="server" />
    <input type="hidden" id="saSStartDate" runat="server" />
    <input type="hidden" id="saSEndDate" runat="server" />
  </form>
</body>
</html>
