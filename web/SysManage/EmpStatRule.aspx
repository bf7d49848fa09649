<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.EmpStatRule" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpStatRule</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:RadioButton id="rbnRecNo" runat="server" />
    <asp:RadioButton id="rbnRecYes" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
