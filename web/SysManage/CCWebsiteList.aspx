<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.CCWebSiteList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CCWebSiteList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbDelete" runat="server" />
    <input type="hidden" id="hdSiteID" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
