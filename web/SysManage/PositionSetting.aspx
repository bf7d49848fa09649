<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.PositionSetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:RadioButton id="rbnBeyoudYes" runat="server" />
    <asp:RadioButton id="rbnBeyoudNo" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
