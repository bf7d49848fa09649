<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ShowNoPersonPosition" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ShowNoPersonPosition</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltxml" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
