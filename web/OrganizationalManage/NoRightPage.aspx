<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.NoRightPage" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>NoRightPage</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
