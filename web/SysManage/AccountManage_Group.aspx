<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.AccountManage_Group" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AccountManage_Group</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <iframe name="frmList" src="UserGroupList.aspx"></iframe>
    <iframe name="frmright"></iframe>
  </form>
</body>
</html>
