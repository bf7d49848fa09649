<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.BOPropertyList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BOPropertyList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDTreeView id="trv" runat="server" />
  </form>
</body>
</html>
