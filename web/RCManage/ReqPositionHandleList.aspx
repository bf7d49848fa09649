<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqPositionHandleList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqPositionHandleList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="PositionName" />
        <asp:TemplateColumn><ItemTemplate><%# GetPosName(new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition(((System.Data.DataRowView)Container.DataItem).Row)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetDeptName(new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition(((System.Data.DataRowView)Container.DataItem).Row)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetEnableDate(new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition(((System.Data.DataRowView)Container.DataItem).Row)) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetRequirementType(DataBinder.Eval(Container.DataItem, "ReqType")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetStatus(DataBinder.Eval(Container.DataItem, "ApproveStatus")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetConfirmStatus(new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.ReqPosition(((System.Data.DataRowView)Container.DataItem).Row)) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="LbQuery" runat="server" />
    <asp:LinkButton id="LbUpdate" runat="server" Text="修改状态" />
    <asp:LinkButton id="LbSubmit" runat="server" Text="提交" />
    <asp:LinkButton id="LbDelete" runat="server" Text="删除" />
    <input type="hidden" id="hdSelectIds" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; hdSelectIds.value = id; } };</script>
    <a href="#" onclick="window.open('ReqImport2Plan.aspx?ItemsID=' + itemid)">导入人力规划</a>
  </form>
</body>
</html>
