<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqRecruitList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqRecruitList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# GetUnitName(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqRecruit)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetStartDate(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqRecruit)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetEndDate(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqRecruit)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetStatusName(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqRecruit)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:DataGrid id="dgItemList" runat="server" AutoGenerateColumns="true" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <input type="hidden" id="logid" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <asp:LinkButton id="LinkDelete" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
