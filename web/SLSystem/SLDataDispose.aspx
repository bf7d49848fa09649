<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLDataDispose" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLDataDispose</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
