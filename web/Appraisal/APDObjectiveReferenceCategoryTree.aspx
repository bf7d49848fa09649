<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveRefCategoryTree" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveRefCategoryTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
