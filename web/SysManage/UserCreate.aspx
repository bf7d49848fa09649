<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.UserCreate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserCreate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:TextBox id="txtUser" runat="server" />
    <asp:TextBox id="txtDescription" runat="server" />
    <asp:TextBox id="txtpwd" runat="server" />
    <asp:TextBox id="txtcpwd" runat="server" />
    <asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="txtcpwd" ControlToCompare="txtpwd" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtUser" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtUser" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtRange" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtRange" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
  </form>
</body>
</html>
