<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.SVGCanvas" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SVGCanvas</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
