<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MarkView" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MarkView</title>
  <script type="text/javascript">
    // 选中的周计划：点击行首序号（行上有 empid 与 time，即执行人与该周的周日）
    var row = null;
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) row = a.closest("tr"); };
  </script>
  <script type="text/javascript">
    // The query page's 确定 hands its condition; 查询 lists by it.
    function f_query(c) { document.getElementById("Condition").value = c; __doPostBack("lbQuery", ""); }
  </script>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ExecutorID" />
        <asp:BoundColumn DataField="SundayInWeek" />
        <asp:BoundColumn DataField="Mark" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdDate" runat="server" />
    <kdweb:DatePicker id="dpDate" for="hdDate" onchange="__doPostBack('lbTimeChange','')"></kdweb:DatePicker>
    <input type="hidden" id="hdDate1" runat="server" />
    <kdweb:DatePicker id="dpDate1" for="hdDate1" onchange="__doPostBack('lbTimeChange','')"></kdweb:DatePicker>
    <asp:DropDownList id="drpEmp" runat="server" AutoPostBack="true" />
    <asp:DropDownList id="drpPeriod" runat="server" AutoPostBack="true" />
    <asp:LinkButton id="lbAllSelect" runat="server" />
    <asp:Label id="lbAverage_mark" runat="server" />
    <input type="hidden" id="isOver" runat="server" />
    <input type="hidden" id="isNoSolution" runat="server" />
    <input type="hidden" id="isNoPeriod" runat="server" />
    <input type="hidden" id="CurEmpID" runat="server" />
    <input type="hidden" id="BackTime" runat="server" />
    <input type="hidden" id="selectedid" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbSingelSelect" runat="server" />
    <asp:LinkButton id="lbTimeChange" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <a href="javascript:window.open('PlanOfWeek.aspx?EmpID=' + row.getAttribute('empid') + '&StartDate=' + row.getAttribute('time'))">查看周计划</a>
    <a href="javascript:window.open('DemocracyTable_Query.aspx')">查询</a>
  </form>
</body>
</html>
