<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.MovePosition" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MovePosition</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="LinkButton1" runat="server" />
    <input type="hidden" id="hdParentId" runat="server" />
    <asp:TextBox id="lbUpPosition" runat="server" />
    <erp:KDErpButton id="cancel" runat="server" />
    <erp:KDErpButton id="imgsure" runat="server" />
    <asp:CheckBox id="chbRedely" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="lbscript" runat="server" /></script>
</body>
</html>
