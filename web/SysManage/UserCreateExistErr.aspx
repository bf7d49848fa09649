<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.UserCreateExistErr" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserCreateExistErr</title>
</head>
<body>
  <form id="Form1" runat="server">
    用户名已经存在：<%= Server.HtmlEncode(Request["Account"]) %>
    <a href="UserCreate.aspx?Account=<%= Server.UrlEncode(Request["Account"]) %>">返回</a>
  </form>
</body>
</html>
