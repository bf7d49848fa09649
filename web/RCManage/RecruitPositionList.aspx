<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitPositionList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitPositionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="ReqNumber" />
        <asp:BoundColumn DataField="ReqTempNumber" />
        <asp:BoundColumn DataField="AnnouceType" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbnQuery" runat="server" />
    <asp:LinkButton id="lbnDelete" runat="server" Text="删除" />
    <input type="hidden" id="hdPlanId" runat="server" />
    <input type="hidden" id="hdActivityId" runat="server" />
    <input type="hidden" id="hdPositionId" runat="server" />
    <input type="hidden" id="hdPlanApproveStatus" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; hdPositionId.value = id; } };</script>
    <a href="#" onclick="window.open('RecruitPositionEdit.aspx?PlanID=' + hdPlanId.value + '&amp;ActivityID=' + hdActivityId.value + '&amp;PlanApproveStatus=' + hdPlanApproveStatus.value)">新增</a>
    <a href="#" onclick="window.open('RecruitPositionEdit.aspx?PlanID=' + hdPlanId.value + '&amp;ActivityID=' + hdActivityId.value + '&amp;PlanApproveStatus=' + hdPlanApproveStatus.value + '&amp;PositionID=' + itemid)">修改</a>
    <a href="#" onclick="window.open('RecruitPositionEdit.aspx?view=1&amp;PlanID=' + hdPlanId.value + '&amp;ActivityID=' + hdActivityId.value + '&amp;PositionID=' + itemid)">查看</a>
  </form>
</body>
</html>
