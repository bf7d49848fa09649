<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.BusiTypeTree" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BusiTypeTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDTreeView id="tvBusiType" runat="server" />
    <asp:Xml id="xmlProcDef" runat="server" />
  </form>
</body>
</html>
