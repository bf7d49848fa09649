<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.UsersRightFilter" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UsersRightFilter</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtEmployees" runat="server" />
    <asp:TextBox id="txtPositions" runat="server" />
    <asp:TextBox id="txtUnits" runat="server" />
    <input type="hidden" id="hdSelectedUnitIds" runat="server" />
    <input type="hidden" id="hdSelectedEmployeeIds" runat="server" />
    <input type="hidden" id="hdSelectedPositionIds" runat="server" />
  </form>
</body>
</html>
