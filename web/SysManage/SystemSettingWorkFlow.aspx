<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SystemSettingWorkFlow" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettingWorkFlow</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="Table" runat="server" />
    <asp:LinkButton id="save_it" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
  </form>
</body>
</html>
