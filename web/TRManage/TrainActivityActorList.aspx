<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityActorList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityActorList</title>
  <script src="../js/F7.js"></script>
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
    <a href="#" onclick="F7Open('employee', true, 'f_setEmployees', '<%= RangesCode %>'); return false;">增加人员</a>
    <script type="text/javascript">
      // 职员选择（F7 页 employee，多选）交回的职员 ID 各带一个逗号连入 hdEmployeeIds（lbAddEmployee 取到倒数第二段），加为本课程参训人员
      function f_setEmployees(ids) {
        if (!ids.length) return;
        document.getElementById("hdEmployeeIds").value = ids.join(",") + ",";
        __doPostBack("lbAddEmployee", "");
      }
    </script>
    <a href="#" onclick="window.open('TrainActityActorRef.aspx' + location.search)">引入人员</a>
    <a href="#" onclick="window.open('TrainActivityActorCopy.aspx' + location.search)">复制到其他课程</a>
    <a href="../CMPManage/ClassCompetencySearch.aspx?competencyId=<%= CompetencyId %>&amp;menuType=activity" target="_blank">按素质查找培训对象</a>
  </form>
</body>
</html>
