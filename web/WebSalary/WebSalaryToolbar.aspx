<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.WebSalary.WebSalaryToolbar" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WebSalaryToolbar</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyFrame1" runat="server" />
    <a href="WebSalary_Main.aspx?framebasename=TargetSetting" target="_top">指标项设置</a>
    <a href="HRTargetAllocateSchemaSetting.aspx?framebasename=targetallocateschema" target="_top">指标项分配</a>
    <a href="HrTargetAuthorizationSetting.aspx?framebasename=targetgrant" target="_top">指标项授权</a>
  </form>
</body>
</html>
