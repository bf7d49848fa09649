<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.SystemSettingLoginPage" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettingLoginPage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="chkIsLoginToMyMessagePage" runat="server" />
    <asp:RadioButton id="rbnNotAutoShow" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbnsave" runat="server" />
  </form>
</body>
</html>
