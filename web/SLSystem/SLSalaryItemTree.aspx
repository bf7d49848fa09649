<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLSalaryItemTree" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLSalaryItemTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn1" runat="server" OnClientClick="opener.addItems(nodeid, nodetext); window.close(); return false;" />
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <erp:KDTreeView id="kdtreeview" runat="server" />
    <script>var nodeid = '', nodetext = ''; document.onclick = function (e) { var l = e.target.closest('[cid]'); if (l) { nodeid = l.getAttribute('cid'); nodetext = l.innerText; } };</script>
  </form>
</body>
</html>
