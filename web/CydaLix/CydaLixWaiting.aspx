<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.CydaLix.CydaLixWaiting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CydaLixWaiting</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
