<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.CreateSalaryCategory" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateSalaryCategory</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:Label id="SuccessMsg" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtDesc" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <script><asp:Literal id="lbscript" runat="server" /></script>
    <asp:Literal id="lberrmsg" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldvalidator2" runat="server" ControlToValidate="txtCode" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" />
    <asp:CheckBox id="inputRepeat" runat="server" />
  </form>
</body>
</html>
