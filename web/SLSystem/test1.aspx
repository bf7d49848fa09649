<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.test1" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>test1</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
