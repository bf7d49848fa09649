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
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
