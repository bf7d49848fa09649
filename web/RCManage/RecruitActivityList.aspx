<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitActivityList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitActivityList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# GetTarget(DataBinder.Eval(Container.DataItem, "RecruitTargetID").ToString()) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="StartDate" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:TemplateColumn><ItemTemplate><%# GetRunStatus(Convert.ToInt32(DataBinder.Eval(Container.DataItem, "RunStatus"))) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbnDelete" runat="server" Text="删除" />
    <asp:LinkButton id="lbnQuery" runat="server" />
    <asp:LinkButton id="lbnStart" runat="server" Text="启动" />
    <input type="hidden" id="hdPlanId" runat="server" />
    <input type="hidden" id="hdPlanApproveStatus" runat="server" />
    <input type="hidden" id="hdActivityId" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; hdActivityId.value = id; } };</script>
    <a href="#" onclick="window.open('RecruitActivityEdit.aspx?PlanID=' + hdPlanId.value)">新增</a>
    <a href="#" onclick="window.open('RecruitActivityEdit.aspx?PlanID=' + hdPlanId.value + '&amp;ActivityID=' + itemid)">修改</a>
    <a href="#" onclick="window.open('RecruitActivityEdit.aspx?view=1&amp;PlanID=' + hdPlanId.value + '&amp;ActivityID=' + itemid)">查看</a>
    <a href="#" onclick="location.href = 'RecruitPositionList.aspx?PlanID=' + hdPlanId.value + '&amp;ActivityID=' + itemid">招聘职位</a>
  </form>
</body>
</html>
