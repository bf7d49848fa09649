<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.InPositionTypeSystemSetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InPositionTypeSystemSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:CheckBox id="ckbAllowView" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
