<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SystemSettingJob" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettingJob</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbsave" runat="server" />
    <input type="hidden" id="hdJobManageType" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
