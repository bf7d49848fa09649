<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.SystemSettingAtsFlow" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettingAtsFlow</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="ckAtsFlow" runat="server" />
    <asp:LinkButton id="lbsave" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
