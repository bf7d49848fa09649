<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityClassList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityClassList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ClassName" />
        <asp:BoundColumn DataField="ClassTypeName" />
        <asp:BoundColumn DataField="PlanHours" />
        <asp:BoundColumn DataField="PlanStartDate" />
        <asp:BoundColumn DataField="PlanEndDate" />
        <asp:BoundColumn DataField="IsSent" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbnQuery" runat="server" />
    <asp:LinkButton id="lbnDelete" runat="server" Text="删除" />
    <asp:LinkButton id="lbnSend" runat="server" Text="发送通知" />
    <input type="hidden" id="hdActivityId" runat="server" />
    <input type="hidden" id="hdClassId" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdIsReSendMessage" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; hdClassId.value = id; } };</script>
    <a href="#" onclick="window.open('TrainActivityClassEdit.aspx?ActivityID=' + hdActivityId.value)">新增</a>
    <a href="#" onclick="window.open('TrainActivityClassEdit.aspx?ActivityID=' + hdActivityId.value + '&amp;ActivityClassID=' + itemid)">修改</a>
    <a href="#" onclick="window.open('TrainActivityClassEdit.aspx?flag=view&amp;ActivityID=' + hdActivityId.value + '&amp;ActivityClassID=' + itemid)">查看</a>
    <a href="#" onclick="window.open('TrainActivityClassRefPlan.aspx?TrainActivityId=' + hdActivityId.value)">引入规划课程</a>
    <a href="#" onclick="window.open('TrainActivityActorList.aspx?ActivityClassId=' + itemid)">培训对象</a>
  </form>
</body>
</html>
