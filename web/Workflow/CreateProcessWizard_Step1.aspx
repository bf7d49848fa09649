<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.CreateProcessWizard_Step1" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateProcessWizard_Step1</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDErpButton id="btn_next_1" runat="server" OnClientClick="f_next(); return false;" />
    <script type="text/javascript">
      function f_next() { location.href = "CreateProcessWizard_Step3.aspx?ServiceId=<%= Request["ServiceId"] %>&examtype=<%= Request["examtype"] %>"; }
    </script>
  </form>
</body>
</html>
