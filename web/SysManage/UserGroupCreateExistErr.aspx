<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.UserGroupCreateExistErr" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserGroupCreateExistErr</title>
</head>
<body>
  <form id="Form1" runat="server">
    权限组名已经存在：<%= Server.HtmlEncode(Request["GroupName"]) %>
    <a href="UserGroupCreate.aspx?GroupName=<%= Server.UrlEncode(Request["GroupName"]) %>">返回</a>
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
  </form>
</body>
</html>
