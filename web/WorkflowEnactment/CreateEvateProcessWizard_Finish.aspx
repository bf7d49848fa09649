<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.WorkflowEnactment.CreateEvateProcessWizard_Finish" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateEvateProcessWizard_Finish</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_close_1" runat="server" OnClientClick="window.close(); return false;" />
  </form>
</body>
</html>
