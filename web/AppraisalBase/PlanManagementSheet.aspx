<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.PlanManagementSheet" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PlanManagementSheet</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDTabStrip id="KDTabStrip1" runat="server" />
    <a href="PlanManagementSetting.aspx?pageType=0" target="frmTab">计划列表设置</a>
    <a href="PlanIssurerSetting.aspx" target="frmTab">计划下达人</a>
    <a href="CriticalIncidentSettings.aspx" target="frmTab">关键事件管理</a>
    <iframe name="frmTab" src="PlanManagementSetting.aspx?pageType=0"></iframe>
  </form>
</body>
</html>
