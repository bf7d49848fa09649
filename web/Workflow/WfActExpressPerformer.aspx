<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Workflow.WfActExpressPerformer" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfActExpressPerformer</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgOk" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <erp:KDIcon id="KdiconAddExpressPerformer" runat="server" />
    <erp:KDIcon id="KdiconDeleteExpressPerformer" runat="server" />
  </form>
</body>
</html>
