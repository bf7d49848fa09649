<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcDefFrame" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcDefFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDToolBar id="KDtbrMenu" runat="server" />
  </form>
</body>
</html>
