<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.IntegrationUserList" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>IntegrationUserList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtAccount" runat="server" />
    <input type="text" id="txtPassword" runat="server" />
    <asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="txtConfirmPassword" ControlToCompare="txtPassword" />
    <asp:CompareValidator id="CompareValidator2" runat="server" ControlToValidate="txtPassword" ControlToCompare="txtConfirmPassword" />
    <asp:LinkButton id="lbSave" runat="server" />
    <input type="text" id="txtConfirmPassword" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="IntegrationPassword.aspx" target="_blank">集成密码</a>
  </form>
</body>
</html>
