<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Trees.PeriodSurveyRole" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodSurveyRole</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="KDTreeView1" runat="server" />
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
  </form>
</body>
</html>
