<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ImportPositionPlan" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ImportPositionPlan</title>
  <script type="text/javascript">
    // 确定 asks before the import posts (推断 text).
    function f_confirm() { if (!confirm("是否导入人力规划？") && window.event) window.event.preventDefault(); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgHightLevel" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
