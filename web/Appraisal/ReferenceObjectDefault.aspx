<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ReferenceObjectDefault" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReferenceObjectDefault</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_confirm" runat="server" />
    <asp:DropDownList id="ddlObjectType" runat="server" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <iframe name="frmRef" src="<%= _srcPath %>"></iframe>
  </form>
</body>
</html>
