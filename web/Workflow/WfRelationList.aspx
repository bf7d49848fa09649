<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfRelationList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfRelationList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDButton id="btnOk" runat="server" />
    <erp:KDButton id="btnCancel" runat="server" />
    <erp:KDTreeView id="trvRelationList" runat="server" />
  </form>
</body>
</html>
