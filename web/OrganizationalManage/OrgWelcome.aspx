<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.OrganizationalManage.OrgWelcome" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>OrgWelcome</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
