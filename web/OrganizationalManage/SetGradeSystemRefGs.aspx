<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.GradeSystemRefGs" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GradeSystemRefGs</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDErpButton id="imgBtnSure1" runat="server" />
    <erp:KDErpButton id="imgBtnCancel1" runat="server" />
    <asp:Literal id="ltmsg" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:TextBox id="txtCompanyName" runat="server" />
    <input type="hidden" id="hdCompanyId" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtCompanyName" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
