<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityClassSumarryList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityClassSumarryList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ActivityName" />
        <asp:BoundColumn DataField="ClassName" />
        <asp:BoundColumn DataField="ClassCode" />
        <asp:BoundColumn DataField="ClassTypeName" />
        <asp:BoundColumn DataField="RealCost" />
        <asp:BoundColumn DataField="RealNum" />
        <asp:BoundColumn DataField="RealBeginDate" />
        <asp:BoundColumn DataField="RealEndDate" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbnQuery" runat="server" />
    <input type="hidden" id="hdActivityId" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; } };</script>
    <a href="#" onclick="window.open('TrainClassSumarryEdit.aspx?acid=' + itemid + '&amp;approvestatus=<%= ApproveStatus %>')">课程总结</a>
    <a href="#" onclick="window.open('ClassTrainNoteList.aspx?activityid=' + hdActivityId.value + '&amp;classid=' + row.getAttribute('itemClassID'))">培训记录</a>
  </form>
</body>
</html>
