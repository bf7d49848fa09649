<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Default" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HR</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltMenu" runat="server" />
  </form>
</body>
</html>
