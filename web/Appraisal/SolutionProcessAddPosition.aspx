<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionProcessAddPosition" ValidateRequest="false" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionProcessAddPosition</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn><ItemTemplate><%# ((Kingdee.ERP.HRMS.BusinessFacade.Appraisal.MyTriplet)Container.DataItem).Five %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# examtype == 0 ? GetPositionMemberListString((Kingdee.ERP.HRMS.BusinessFacade.Appraisal.MyTriplet)Container.DataItem) : GetUnitManagerName((Kingdee.ERP.HRMS.BusinessFacade.Appraisal.MyTriplet)Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetTypeString((int)((Kingdee.ERP.HRMS.BusinessFacade.Appraisal.MyTriplet)Container.DataItem).Four) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSelectItemIds" runat="server" />
    <asp:LinkButton id="lbSelect" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="hdFilterSQL" runat="server" />
    <a href="PerformerPositionLevel.aspx?SolutionIds=<%= SolutionId %>&amp;SelectedLevels=&amp;CurrentLevels=" target="_blank">职等</a>
  </form>
</body>
</html>
