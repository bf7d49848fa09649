<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.CydaLix.CydaLixWaiting1" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CydaLixWaiting1</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
