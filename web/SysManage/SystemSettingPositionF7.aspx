<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SystemSettingPositionF7" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettingPositionF7</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="manageType" runat="server" />
    <input type="hidden" id="planEnableStatus" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:CheckBox id="checkShow" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
