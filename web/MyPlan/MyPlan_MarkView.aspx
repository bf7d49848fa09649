<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MyPlan_MarkView" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlan_MarkView</title>
  <script type="text/javascript">
    // 选中的行：点击行首序号（KDGrid 以 itemid 给出该行的 RecordID）
    var selectedid = "";
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) selectedid = a.getAttribute("itemid"); };
  </script>
  <script type="text/javascript">
    // No team member to show: the page returns (closes the window it was opened in).
    function f_return() { window.close(); }
  </script>
  <script type="text/javascript">
    // The query page's 确定 hands its condition; 查询 lists by it.
    function f_query(c) { document.getElementById("Condition").value = c; __doPostBack("lbQuery", ""); }
  </script>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ExecutorName" />
        <asp:BoundColumn DataField="StartTime" />
        <asp:BoundColumn DataField="StopTime" />
        <asp:TemplateColumn><ItemTemplate><%# GetMark(Eval("Mark")) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="MarkType" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdDate" runat="server" />
    <kdweb:DatePicker id="dpDate" for="hdDate" onchange="__doPostBack('lbTimeChange','')"></kdweb:DatePicker>
    <input type="hidden" id="hdDate1" runat="server" />
    <kdweb:DatePicker id="dpDate1" for="hdDate1" onchange="__doPostBack('lbTimeChange','')"></kdweb:DatePicker>
    <input type="hidden" id="isOver" runat="server" />
    <input type="hidden" id="isNoSolution" runat="server" />
    <input type="hidden" id="isNoPeriod" runat="server" />
    <input type="hidden" id="CurEmpID" runat="server" />
    <input type="hidden" id="BackTime" runat="server" />
    <input type="hidden" id="selectedid" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <input type="hidden" id="recordID" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbSingelSelect" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbAllSelect" runat="server" />
    <asp:LinkButton id="lbTimeChange" runat="server" />
    <asp:Label id="lbAverage_mark" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Literal id="ltscript_drpEmp" runat="server" />
    <asp:DropDownList id="drpEmp" runat="server" AutoPostBack="true" />
    <asp:DropDownList id="drpPeriod" runat="server" AutoPostBack="true" />
    <a href="javascript:window.open('MyPlanContentView.aspx?RecordID=' + selectedid)">查看计划</a>
    <a href="javascript:window.open('MarkView_Query.aspx?CurrentUser=' + document.getElementById('CurEmpID').value)">查询</a>
  </form>
</body>
</html>
