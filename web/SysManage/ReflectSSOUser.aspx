<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.ReflectSSOUser" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReflectSSOUser</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUser" runat="server" />
    <asp:ImageButton id="imgBtnSure" runat="server" />
    <asp:TextBox id="txtSSOUser" runat="server" />
    <a href="#" onclick="window.open('SSOUserList.aspx'); return false;">选择</a>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
