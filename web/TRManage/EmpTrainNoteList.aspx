<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.EmpTrainNoteList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpTrainNoteList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="ClassName" />
        <asp:BoundColumn DataField="FIsClassHasContract" />
        <asp:BoundColumn DataField="FIsClassHasCertificate" />
        <asp:BoundColumn DataField="StartDate" />
        <asp:BoundColumn DataField="UnitName" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <input type="hidden" id="Rangecodes" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; selectedids.value = selectedids.value.split(',').indexOf(id) < 0 ? (selectedids.value ? selectedids.value + ',' : '') + id : selectedids.value; } };</script>
    <a href="EmpTrainNoteAdd.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('EmpTrainNoteEdit.aspx?noteid=' + itemid)">修改</a>
    <a href="#" onclick="window.open('EmpTrainNoteEdit.aspx?flag=view&amp;noteid=' + itemid)">查看</a>
    <a href="#" onclick="window.open('EmpTrainNoteBatchEdit.aspx?noteids=' + selectedids.value)">批量修改</a>
    <a href="EmpTrainNoteFilter.aspx" target="_blank">过滤</a>
    <a href="TrainActivityTree.aspx?menu=record&amp;SelectMode=single" target="_blank">培训活动</a>
    <a href="TrainNoteExport.aspx" target="_blank">导出模板</a>
    <a href="TrainNoteImport.aspx" target="_blank">导入</a>
  </form>
</body>
</html>
