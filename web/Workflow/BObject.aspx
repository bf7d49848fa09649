<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.BObject" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BObject</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDDropDownList id="ddlObj" runat="server" />
    <asp:Label id="lblObj" runat="server" />
  </form>
</body>
</html>
