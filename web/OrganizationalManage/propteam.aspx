<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.OrganizationalManage.PropTeam" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PropTeam</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbname" runat="server" />
    <asp:Label id="lbprincipal" runat="server" />
    <asp:Label id="lbTask" runat="server" />
    <asp:Label id="lbSchedule" runat="server" />
    <asp:Label id="lbDesc" runat="server" />
    <asp:Label id="lbsubteamcnt" runat="server" />
    <asp:DataList id="dlsubteam" runat="server" />
    <asp:Label id="lbcreatetime" runat="server" />
    <asp:DataList id="dlmembers" runat="server" />
    <asp:Label id="lbmemcnt" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
