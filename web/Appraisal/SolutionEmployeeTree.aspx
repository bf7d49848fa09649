<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionEmployeeTree" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionEmployeeTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure" runat="server" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
    <input type="hidden" id="hdUserSelectedItems" runat="server" />
    <input type="hidden" id="hdSeletedItems" runat="server" />
    <kd:KDTreeView id="treeView" runat="server" />
  </form>
</body>
</html>
