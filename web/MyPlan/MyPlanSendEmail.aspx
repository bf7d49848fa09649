<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MyPlanSendEmail" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanSendEmail</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbsend" runat="server" />
    <erp:KDErpButton id="btn_sure" runat="server" OnClientClick="__doPostBack('lbsend', ''); return false;" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
    <erp:KDErpButton id="btn_close" runat="server" />
    <%= Status %>
  </form>
</body>
</html>
