<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SystemSettingPosSupply" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettingPosSupply</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Button id="btnSave" runat="server" />
    <asp:CheckBox id="chkIsPositionSupply" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
