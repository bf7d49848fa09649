<%@ Page Language="C#" AutoEventWireup="true" Inherits="Kingdee.Erp.Base.Workflow.workflow.WFProxy_ProcessTree" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WFProxy_ProcessTree</title>
</head>
<body>
  <form id="form1" runat="server">
    <kd:KDTreeView id="kdtreeview" runat="server" />
  </form>
</body>
</html>
