<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqImport2Plan" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqImport2Plan</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltDeleteItemInfo" runat="server" />
    <asp:DropDownList id="hrplandrp" runat="server" />
    <asp:DropDownList id="AAPP_DDL" runat="server" />
    <erp:KDErpButton id="imgHightLevel" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
