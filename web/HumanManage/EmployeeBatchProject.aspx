<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeBatchProject" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeBatchProject</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="tbList" runat="server" />
  </form>
</body>
</html>
