<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityActorList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityActorList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="EmployeeName" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSelectItemIds" runat="server" />
    <input type="hidden" id="hdEmployeeIds" runat="server" />
    <input type="hidden" id="hdIsReSendMessage" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" Text="删除" />
    <asp:LinkButton id="lbAddEmployee" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; hdSelectItemIds.value = id; } };</script>
    <a href="#" onclick="window.open('TrainActityActorRef.aspx' + location.search)">引入人员</a>
    <a href="#" onclick="window.open('TrainActivityActorCopy.aspx' + location.search)">复制到其他课程</a>
    <a href="../CMPManage/ClassCompetencySearch.aspx?competencyId=<%= CompetencyId %>&amp;menuType=activity" target="_blank">按素质查找培训对象</a>
  </form>
</body>
</html>
