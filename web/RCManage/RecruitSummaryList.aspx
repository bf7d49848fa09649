<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitSummaryList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitSummaryList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="selectedid" runat="server" />
    <input type="hidden" id="checkid" runat="server" />
    <input type="hidden" id="Path" runat="server" />
    <input type="hidden" id="planid" runat="server" />
    <asp:LinkButton id="lbnQuery" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# GetSuccessRate((Guid)DataBinder.Eval(Container.DataItem, "ID")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetRealNum((Guid)DataBinder.Eval(Container.DataItem, "ID")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetRealCost((Guid)DataBinder.Eval(Container.DataItem, "ID")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetStartDate((Guid)DataBinder.Eval(Container.DataItem, "ID")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetEndDate((Guid)DataBinder.Eval(Container.DataItem, "ID")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetApproveStatus(DataBinder.Eval(Container.DataItem, "ApproveStatus")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="conditions" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; planid.value = id; } };</script>
    <a href="#" onclick="location.href = 'RecruitSummaryEdit.aspx?planid=' + itemid">招聘总结</a>
  </form>
</body>
</html>
