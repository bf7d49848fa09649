<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLVersionDataDispose" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLVersionDataDispose</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
