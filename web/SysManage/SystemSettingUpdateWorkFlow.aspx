<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.SystemSettingUpdateWorkflow" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettingUpdateWorkflow</title>
</head>
<body>
  <form id="Form1" runat="server">
    <a href="../Workflow/ProcessUpgrade.aspx">工作流升级</a>
  </form>
</body>
</html>
