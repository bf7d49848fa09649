<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RequirementSum" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RequirementSum</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# GetPosName(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetNumber(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetCompanyName(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetEnableDate(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetReqType(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetStatus(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="unitid" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <input type="hidden" id="rqid" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
