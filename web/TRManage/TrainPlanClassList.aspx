<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainPlanClassList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainPlanClassList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ClassName" />
        <asp:BoundColumn DataField="ClassType" />
        <asp:BoundColumn DataField="PlanHours" />
        <asp:BoundColumn DataField="AverageCost" />
        <asp:BoundColumn DataField="PlanStartDate" />
        <asp:BoundColumn DataField="PlanEndDate" />
        <asp:BoundColumn DataField="ExecuteStatus" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbnQuery" runat="server" />
    <asp:LinkButton id="lbnDelete" runat="server" Text="删除" />
    <input type="hidden" id="hdPlanId" runat="server" />
    <input type="hidden" id="hdClassId" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdPlanStatus" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; hdClassId.value = id; } };</script>
    <a href="#" onclick="window.open('TrainPlanClassEdit.aspx?PlanID=' + hdPlanId.value)">新增</a>
    <a href="#" onclick="window.open('TrainPlanClassEdit.aspx?PlanID=' + hdPlanId.value + '&amp;PlanClassID=' + itemid)">修改</a>
    <a href="#" onclick="window.open('TrainRequirementPart.aspx?planid=' + hdPlanId.value + '&amp;planclassid=' + itemid)">参与人</a>
  </form>
</body>
</html>
