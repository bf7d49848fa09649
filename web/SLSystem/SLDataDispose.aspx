<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLDataDispose" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLDataDispose</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
