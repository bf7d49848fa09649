<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.OrganizationalManage.DropFramework" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DropFramework</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgHightLevel" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:Literal id="ltDeleteItemInfo" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
