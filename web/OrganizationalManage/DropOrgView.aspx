<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.DropOrgView" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DropOrgView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgHightLevel" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:Literal id="ltDeleteItemInfo" runat="server" />
    <asp:Literal id="ltTitle" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
