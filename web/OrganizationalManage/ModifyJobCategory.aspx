<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ModifyJobCategory" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifyJobCategory</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDErpButton id="btn_sure_1" runat="server" />
    <asp:TextBox id="txtJobCategoryName" runat="server" />
    <asp:LinkButton id="LinkButton1" runat="server" />
    <asp:TextBox id="txtIndex" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="lbscript" runat="server" /></script>
</body>
</html>
