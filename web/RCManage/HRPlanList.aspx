<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.HRPlanList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HRPlanList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="Confirm" runat="server" />
    <input type="hidden" id="selectedid" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# GetUnitName(Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetExecutDate(Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetStatusName(Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="planid" runat="server" />
    <input type="hidden" id="canSubmit" runat="server" />
    <asp:LinkButton id="LbSubmitApprove" runat="server" Text="提交审批" />
    <input type="hidden" id="selectids" runat="server" />
    <asp:LinkButton id="LbDelete" runat="server" Text="删除" />
    <input type="hidden" id="Condition" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; planid.value = id; selectids.value = id; selectedid.value = id; } };</script>
    <a href="HRPlanEdit.aspx">新增</a>
    <a href="#" onclick="location.href = 'HRPlanEdit.aspx?planid=' + itemid">修改</a>
  </form>
</body>
</html>
