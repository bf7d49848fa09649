<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeList</title>
  <script type="text/javascript">
    // 选中的职员：点击行首序号（KDGrid 以 itemid 给出该行的 EM_ID，行上有 positionID）；按组织单元列出时，新增职员与排序用所选行的职位
    var selectedid = "", positionid = "";
    document.onclick = function (e) {
      var a = e.target.closest("[itemid]");
      if (a) { selectedid = a.getAttribute("itemid"); positionid = a.closest("tr").getAttribute("positionID"); }
    };
    // 详细视图：选中职员的一张信息表
    function showDetailInfo(tableId) { window.open("ShowEmployeeViewer.aspx?EmployeeID=" + selectedid + "&TableID=" + tableId); }
    // 新增职员之后：NewEmployee 交回新职员的 ID，列出它们（theStatus 为 true 时按 complexSearchResult 列出）
    function f_showNew(ids) {
      document.getElementById("complexSearchResult").value = ids;
      document.getElementById("theStatus").value = "true";
      __doPostBack("lbRefresh", "");
    }
    // 查找：FindEmpList 按姓名或代码的一部分找出职员（行的 itemid 为职员 ID），以 | 连接放入 hdMultiSearchResults 后列出
    function f_search() {
      var req = new XMLHttpRequest();
      req.open("GET", "FindEmpList.aspx?emname=" + encodeURIComponent(document.getElementById("txtSearchName").value));
      req.onload = function () {
        var ids = [], found = new DOMParser().parseFromString(req.responseText, "text/html").querySelectorAll("[itemid]");
        for (var i = 0; i < found.length; i++) if (ids.indexOf(found[i].getAttribute("itemid")) < 0) ids.push(found[i].getAttribute("itemid"));
        if (ids.length == 0) { alert("没有找到职员！"); return; }
        document.getElementById("theStatus").value = "";
        document.getElementById("hdMultiSearchResults").value = ids.join("|");
        __doPostBack("lbRefresh", "");
      };
      req.send(null);
    }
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
    <a href="javascript:window.open('NewEmployee.aspx?positionId=' + (positionid || '<%= PositionID == Guid.Empty ? "" : PositionID.ToString() %>'))">新增职员</a>
    <a href="javascript:window.open('InfoMain.aspx?emid=' + selectedid)">维护</a>
    <a href="javascript:window.open('DropEmployee.aspx?id=' + selectedid)">删除</a>
    <a href="javascript:window.open('PositionChange.aspx?employeeID=' + selectedid + '&positionId=' + positionid)">调整任职</a>
    <a href="javascript:window.open('EmployeeSort.aspx?positionid=' + (positionid || '<%= PositionID %>'))">排序</a>
    <a href="javascript:window.open('EmpResume.aspx')">简历</a>
    <a href="javascript:window.open('EmployeeListPrintSelectUnit.aspx?ActionFrom=employeeprint&emid=' + selectedid)">打印</a>
    <asp:LinkButton id="lbnDeleteEmployee" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" Text="刷新" />
    姓名 <input type="text" id="txtSearchName" /> <a href="javascript:f_search()">查找</a>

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
