<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.ModifySalaryCategory" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifySalaryCategory</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtDesc" runat="server" />
    <script><asp:Literal id="lbscript" runat="server" /></script>
    <asp:Literal id="lberrmsg" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:TextBox id="Textbox1" runat="server" />
    <asp:TextBox id="txtJobname" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldvalidator1" runat="server" ControlToValidate="txtCode" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtName" />
  </form>
</body>
</html>
