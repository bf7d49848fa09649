<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CydaLix.CydaLixDataInfo" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CydaLixDataInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="rsXmlSrc" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
