<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.SVGFrame" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SVGFrame</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
