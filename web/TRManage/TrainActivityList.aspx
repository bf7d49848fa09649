<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="Budget" />
        <asp:BoundColumn DataField="CustomSpan" />
        <asp:BoundColumn DataField="StartDate" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:BoundColumn DataField="RunStatus" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbnQuery" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <asp:LinkButton id="lbnDelete" runat="server" Text="删除" />
    <asp:LinkButton id="lbnConfirm" runat="server" Text="提交" />
    <asp:LinkButton id="lbnStart" runat="server" Text="启动" />
    <asp:LinkButton id="lbnEnd" runat="server" Text="结束" />
    <input type="hidden" id="canSubmit" runat="server" />
    <asp:LinkButton id="lbnAntiAudit" runat="server" />
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <input type="hidden" id="hdActivityId" runat="server" />
    <input type="hidden" id="hdKCKHTitle" runat="server" />
    <input type="hidden" id="hdGWPJTitle" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; hdActivityId.value = id; } };</script>
    <a href="TrainActivityEdit.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('TrainActivityEdit.aspx?ActivityID=' + itemid)">修改</a>
    <a href="#" onclick="window.open('TrainActivityClassList.aspx?ActivityID=' + itemid)">培训课程</a>
    <a href="#" onclick="window.open('TrainActivitySumarryEdit.aspx?activityid=' + itemid)">活动总结</a>
    <a href="#" onclick="window.open('TrainApprival.aspx?activityid=' + itemid)">综合评价录入</a>
    <a href="#" onclick="window.open('TrainActivityReportSet.aspx?ActivityID=' + itemid)">课程考核套打设置</a>
    <a href="#" onclick="window.open('TrainActivityReportSet.aspx?flag=set&amp;ActivityID=' + itemid)">综合评价套打设置</a>
    <a href="#" onclick="window.open('TrainActivityAntiApprove.aspx?ActivityID=' + itemid)">反审核</a>
  </form>
</body>
</html>
