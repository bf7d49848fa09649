<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.HRPlanPositionList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HRPlanPositionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbDelete" runat="server" Text="删除" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="planid" runat="server" />
    <input type="hidden" id="unitid" runat="server" />
    <input type="hidden" id="appStatus" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# GetPosName(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetNumber(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetUnitName(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetEnableDate(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetPlanType(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetComeFrom(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetStatus(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetUpdateStatus(((Kingdee.ERP.HRMS.BusinessFacade.RCSystem.HRPlanPosition)Container.DataItem)) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="Condition" runat="server" />
    <asp:LinkButton id="LbUpdate" runat="server" />
    <input type="hidden" id="SelectIds" runat="server" />
    <input type="hidden" id="wfflag" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; selectedids.value = id; SelectIds.value = id; } };</script>
    <a href="#" onclick="location.href = 'HRPlanPositionEdit.aspx?planid=' + planid.value">新增</a>
    <a href="#" onclick="location.href = 'HRPlanPositionEdit.aspx?planid=' + planid.value + '&amp;pid=' + itemid">修改</a>
  </form>
</body>
</html>
