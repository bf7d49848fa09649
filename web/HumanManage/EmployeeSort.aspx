<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeSort" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeSort</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbsave" runat="server" />
    <asp:Table id="empTable" runat="server" />
    <input type="hidden" id="sortValue" runat="server" />
    <asp:Literal id="ltScript" runat="server" />
  </form>
</body>
</html>
