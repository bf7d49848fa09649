<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeList</title>
  <script type="text/javascript">
    // 选中的职员：点击行首序号（KDGrid 以 itemid 给出该行的 EM_ID，行上有 positionID）
    var selectedid = "", positionid = "";
    document.onclick = function (e) {
      var a = e.target.closest("[itemid]");
      if (a) { selectedid = a.getAttribute("itemid"); positionid = a.closest("tr").getAttribute("positionID"); }
    };
    // 详细视图：选中职员的一张信息表
    function showDetailInfo(tableId) { window.open("ShowEmployeeViewer.aspx?EmployeeID=" + selectedid + "&TableID=" + tableId); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false" AllowSorting="true">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="EmployeeCode" />
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="EmployeeType" />
      </Columns>
    </kd:KDGrid>
    <asp:Table id="detailInfo" runat="server" />
    <a href="javascript:window.open('NewEmployee.aspx?positionId=<%= PositionID == Guid.Empty ? "" : PositionID.ToString() %>')">新增职员</a>
    <a href="javascript:window.open('InfoMain.aspx?emid=' + selectedid)">维护</a>
    <a href="javascript:window.open('DropEmployee.aspx?id=' + selectedid)">删除</a>
    <a href="javascript:window.open('PositionChange.aspx?employeeID=' + selectedid + '&positionId=' + positionid)">调整任职</a>
    <a href="javascript:window.open('EmployeeSort.aspx?positionid=<%= PositionID %>')">排序</a>
    <a href="javascript:window.open('EmpResume.aspx')">简历</a>
    <a href="javascript:window.open('EmployeeListPrintSelectUnit.aspx?ActionFrom=employeeprint&emid=' + selectedid)">打印</a>
    <asp:LinkButton id="lbnDeleteEmployee" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" Text="刷新" />

    <asp:RadioButton id="cbxAll" runat="server" />
    <asp:RadioButton id="cbxSelect" runat="server" />
    <input type="hidden" id="complexSearchResult" runat="server" />
    <input type="hidden" id="theStatus" runat="server" />
    <input type="hidden" id="hdMultiSearchResults" runat="server" />
    <input type="hidden" id="selectemployee" runat="server" />
    <asp:DropDownList id="drpEmpLevel" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbchangePosition" runat="server" />
    <input type="hidden" id="changePosition" runat="server" />
    <asp:Label id="lDetailInfo" runat="server" />
  </form>
</body>
</html>
