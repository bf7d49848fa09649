<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.CopyKPI" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CopyKPI</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure" runat="server" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <input type="hidden" id="periodID" runat="server" />
    <input type="hidden" id="FromGroupID" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
