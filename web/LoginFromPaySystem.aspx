<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.LoginFromPaySystem" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>LoginFromPaySystem</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
