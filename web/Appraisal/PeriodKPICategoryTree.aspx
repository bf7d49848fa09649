<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodKPICategoryTree" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodKPICategoryTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <iframe name="frmright"></iframe>
    <asp:LinkButton id="lbRefresh" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <%-- The right frame (PeriodKPICreate) adds the chosen KPIs itself; 确定 shows them in the opener's list and closes. --%>
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="if (opener) opener.location.reload(); window.close(); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
  </form>
</body>
</html>
