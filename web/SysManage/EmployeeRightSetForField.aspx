<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.EmployeeRightSetForField" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeRightSetForField</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="myTable" runat="server" />
    <asp:Table id="tableHeader" runat="server" />
    <asp:LinkButton id="lb_save" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Literal id="content" runat="server" />
  </form>
</body>
</html>
