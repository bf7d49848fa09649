<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeMultiBatchInsert" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeMultiBatchInsert</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script type="text/javascript">
    // 过滤：过滤页交回"条件$排序$修改字段$范围"（员工批查询 YGPCX），放入 hdSql 再按它列出
    function f_filter(sql) { document.getElementById("hdSql").value = sql; __doPostBack("lbFilter", ""); }
    // 新增行的日期框（DatePicker_字段_行）改变时把所选日期放入 hdDate_字段_行
    function hdDate_Onchange(id) { document.getElementById("hdDate_" + id).value = document.getElementById("DatePicker_" + id).value; }
    // 多行表的"默认"勾选框：一行勾上时，表中其它行的取消（每位职员只有一行默认值，推断）
    function SetDefaultSingletonValue(tableId, id) {
      var me = window.event.target, boxes = document.getElementById(tableId).querySelectorAll("[name=defaultSingletonValueSet] input");
      if (me.checked) for (var i = 0; i < boxes.length; i++) if (boxes[i] != me) boxes[i].checked = false;
    }
  </script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Panel id="LeftPanel" runat="server" />
    <asp:Panel id="RightPanel" runat="server" />
    <asp:Table id="RightTable" runat="server" />
    <asp:LinkButton id="lb_Save" runat="server" Text="保存" />
    <asp:LinkButton id="lb_Add" runat="server" Text="新增行" />
    <asp:Table id="LeftTable" runat="server" />
    <asp:DropDownList id="tableList" runat="server" />
    <input type="hidden" id="windowMode" runat="server" />
    <input type="hidden" id="hdSql" runat="server" />
    <a href="javascript:window.open('../Public/ReportFilter.aspx?usedfor=HumanManage&Type=YGPCX')">过滤</a>
    <asp:LinkButton id="lbFilter" runat="server" />
    <input type="hidden" id="refresh" runat="server" />
    <script type="text/javascript"><asp:Literal id="message" runat="server" /></script>
    <input type="hidden" id="hdSalarySyn" runat="server" />
    <script type="text/javascript">
      // 保存之后（ltInfo 交来 window_info()）：hdSalarySyn 带回未同步到薪资的职员时，告知之（推断）
      function window_info() { var s = document.getElementById("hdSalarySyn").value; if (s != "") alert(s); }
    </script>
    <script type="text/javascript"><asp:Literal id="ltInfo" runat="server" /></script>
    <script type="text/javascript">
      // 回发时要 Page_Load 按 Session 中的新增行重建输入行（refresh 为 required），保存、新增行才读得到所填的值（推断）
      document.getElementById("Form1").onsubmit = function () { document.getElementById("refresh").value = "required"; };
    </script>
  </form>
</body>
</html>
