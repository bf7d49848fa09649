<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Login" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HR</title>
</head>
<body>
  <form id="Form1" runat="server">
    <table>
      <tr><td>账套</td><td><asp:DropDownList id="ddlAccount" runat="server" /></td></tr>
      <tr><td>用户名</td><td><asp:TextBox id="txtUserName" runat="server" /></td></tr>
      <tr><td>密码</td><td><asp:TextBox id="txtPassword" runat="server" TextMode="Password" /></td></tr>
      <tr><td>语言</td><td>
        <asp:DropDownList id="ddlLanguage" runat="server">
          <asp:ListItem Value="zh-chs">简体中文</asp:ListItem>
          <asp:ListItem Value="zh-cht">繁體中文</asp:ListItem>
          <asp:ListItem Value="en">English</asp:ListItem>
        </asp:DropDownList>
      </td></tr>
    </table>
    <asp:Button id="btnLogin" runat="server" Text="登录" />
    <p><asp:Label id="lblMessage" runat="server" /></p>
  </form>
</body>
</html>
