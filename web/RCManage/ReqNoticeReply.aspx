<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqNoticeReply" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqNoticeReply</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# GetCompanyName((Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department)Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# GetHandlerName((Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department)Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetStatus((Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department)Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="logid" runat="server" />
    <input type="hidden" id="unitid" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
