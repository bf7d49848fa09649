<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.UserCreateExistErr" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserCreateExistErr</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
