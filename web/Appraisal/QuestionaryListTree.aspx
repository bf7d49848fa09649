<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.QuestionaryListTree" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionaryListTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdUserSelectedItems" runat="server" />
    <input type="hidden" id="hdSeletedItems" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDTreeView id="treeView" runat="server" />
  </form>
</body>
</html>
