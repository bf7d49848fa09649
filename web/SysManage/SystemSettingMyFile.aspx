<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.SystemSettingMyFile" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettingMyFile</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="chkAppManage" runat="server" />
    <asp:CheckBox id="chkATSApply" runat="server" />
    <asp:CheckBox id="chkATSManage" runat="server" />
    <asp:CheckBox id="chkTRManage" runat="server" />
    <asp:CheckBox id="chkRCManage" runat="server" />
    <asp:CheckBox id="chkCommonFiles" runat="server" />
    <asp:CheckBox id="chkSystemInfo" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbnsave" runat="server" />
  </form>
</body>
</html>
