<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ShowSendTestMail" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ShowSendTestMail</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidatorName" runat="server" ControlToValidate="txtName" />
    <asp:TextBox id="txtDescription" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtName" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="send" runat="server" />
    <input type="file" id="template" runat="server" />
    <asp:TextBox id="txtSubject" runat="server" />
    <asp:TextBox id="txtBody" runat="server" />
    <asp:Literal id="hintInfo" runat="server" />
  </form>
</body>
</html>
