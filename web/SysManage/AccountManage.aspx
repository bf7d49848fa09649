<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.AccountManage" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AccountManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="NormalUserList.aspx?DataRightSet=UserManage" target="frmList">普通用户</a>
    <a href="SAUserList.aspx" target="frmList">管理员</a>
    <a href="SystemAdminAccountList.aspx" target="frmList">系统管理员</a>
    <a href="CCUserAccountList.aspx" target="frmList">集团用户</a>
    <a href="IntegrationUser.aspx" target="frmList">集成用户</a>
    <iframe name="frmList" src="NormalUserList.aspx?DataRightSet=UserManage"></iframe>
  </form>
</body>
</html>
