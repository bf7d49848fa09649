<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.DeleteApplicant" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DeleteApplicant</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgHightLevel" runat="server" />
    <asp:Label id="lbShowText" runat="server" />
    <erp:KDErpButton id="btnSave" runat="server" />
    <asp:Literal id="ltDeleteItemInfo" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="doflag" runat="server" />
  </form>
</body>
</html>
