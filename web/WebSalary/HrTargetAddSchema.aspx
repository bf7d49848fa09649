<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.WebSalary.HrTargetAddSchema" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetAddSchema</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnAdd" runat="server" OnClientClick="if (frames['ifrmright'].f_cite) frames['ifrmright'].f_cite(); return false;" />
    <erp:KDErpButton id="btnClose" runat="server" OnClientClick="window.close(); return false;" />
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <iframe name="ifrmright"></iframe>
  </form>
</body>
</html>
