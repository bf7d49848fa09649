<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.OrganizationalManage.PositionPositionSettingProperty" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionPositionSettingProperty</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <a href="HistoryPositionSettingManage.aspx?PositionId=<%= PositionId %>" target="_blank">新增编制</a>
  </form>
  <script type="text/javascript"><asp:Literal id="ltblob" runat="server" /></script>
</body>
</html>
