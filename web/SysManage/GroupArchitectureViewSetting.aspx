<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.GroupArchitectureViewSetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GroupArchitectureViewSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:CheckBox id="OrgGroupViewSetting" runat="server" />
    <asp:CheckBox id="PositionGroupViewSetting" runat="server" />
    <asp:CheckBox id="EmpGroupViewSetting" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
