<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.WorkflowEnactment.CreateEvateProcessWizard_Step5" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateEvateProcessWizard_Step5</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <erp:KDErpButton id="btn_previous_1" runat="server" />
    <erp:KDErpButton id="btn_next_1" runat="server" />
  </form>
</body>
</html>
