<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.EmploySetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmploySetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="cbxHRFirst" runat="server" />
    <asp:CheckBox id="cbxEmployPerson" runat="server" />
    <asp:CheckBox id="cbxCorrelation" runat="server" />
    <asp:CheckBox id="cbxHRFinal" runat="server" />
    <asp:CheckBox id="cbxOfficeDirector" runat="server" />
    <asp:CheckBox id="cbxPresident" runat="server" />
    <asp:CheckBox id="cbxCheckIn" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
