<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.AddPhoto" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AddPhoto</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btCancel" runat="server" />
    <input type="file" id="fphoto" runat="server" />
    <asp:Literal id="errmsg" runat="server" />
    <asp:Literal id="ltDeleteItemInfo" runat="server" />
    <erp:KDErpButton id="btSure" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
