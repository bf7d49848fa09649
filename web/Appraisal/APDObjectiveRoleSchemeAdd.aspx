<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.ObjectiveRoleSchemeAdd" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveRoleSchemeAdd</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtCount" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="schemeID" runat="server" />
  </form>
</body>
</html>
