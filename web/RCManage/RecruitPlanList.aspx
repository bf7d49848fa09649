<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitPlanList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitPlanList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="UnitID" />
        <asp:BoundColumn DataField="PrincipalUnit" />
        <asp:BoundColumn DataField="StartDate" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:TemplateColumn><ItemTemplate><%# GetStatus(DataBinder.Eval(Container.DataItem, "ApproveStatus")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbnQuery" runat="server" />
    <asp:LinkButton id="lbnDelete" runat="server" Text="删除" />
    <asp:LinkButton id="lbnConfirm" runat="server" Text="提交" />
    <input type="hidden" id="planId" runat="server" />
    <input type="hidden" id="canSubmit" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; planId.value = id; } };</script>
    <a href="RecruitPlanEdit.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('RecruitPlanEdit.aspx?PlanID=' + itemid)">修改</a>
    <a href="#" onclick="location.href = 'RecruitActivityList.aspx?PlanID=' + itemid">招聘活动</a>
  </form>
</body>
</html>
