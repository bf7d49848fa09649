<%@ Page Language="C#" ValidateRequest="false" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MyPlanManage" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanManage</title>
  <script type="text/javascript">
    // 当前没有员工需要填写计划: the page's toolbar (its buttons and links) is taken away, so nothing is left to run.
    function clear_toolbar() {
      var hide = function () { [].forEach.call(document.forms[0].getElementsByTagName("a"), function (a) { a.style.display = "none"; }); };
      if (document.readyState == "loading") document.addEventListener("DOMContentLoaded", hide); else hide();
    }
    // The "..." after the superior's name (more than one holder of the superior post): the superior posts and their holders.
    function GoToUpPostionList() { window.open("../SysManage/MyPlanUpPositionList.aspx?EmpID=" + f_val("drpEmp")); }
    // 保存后的提示
    function f_savesuccess(ok) { if (ok) window.open("MyPlanSaveInfo.aspx"); }
  </script>
  <script type="text/javascript">
    function f_val(id) { return document.getElementById(id).value; }
  </script>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="hdPerPeriodID" runat="server" />
    <input type="hidden" id="hdCurPeriodID" runat="server" />
    <input type="hidden" id="hdNextPeriodID" runat="server" />
    <input type="hidden" id="hdCurDate" runat="server" />
    <kdweb:DatePicker id="dpCurDate" for="hdCurDate" onchange="__doPostBack('lbStart_date','')"></kdweb:DatePicker>
    <input type="hidden" id="hdCurDateEnd" runat="server" />
    <input type="hidden" id="hdFlag1" runat="server" />
    <input type="hidden" id="beginTime" runat="server" />
    <input type="hidden" id="endTime" runat="server" />
    <input type="hidden" id="hdCurrentPlanId" runat="server" />
    <input type="hidden" id="hdOtherWorkItemIds" runat="server" />
    <input type="hidden" id="hdIssureType" runat="server" />
    <input type="hidden" id="hdDisplayStatus" runat="server" />
    <input type="hidden" id="hdFieldNameCache" runat="server" />
    <input type="hidden" id="hdMessage1" runat="server" />
    <input type="hidden" id="hdHighUpName" runat="server" />
    <asp:TextBox id="tbPlanUp" runat="server" />
    <asp:Label id="lbTitleExecutorName" runat="server" />
    <asp:Label id="lbPeriod" runat="server" />
    <asp:Label id="lbPeriod1" runat="server" />
    <asp:Label id="lbSuperiorName" runat="server" />
    <asp:Label id="lbExecutorJobName" runat="server" />
    <asp:Label id="lbSuperiorJobName" runat="server" />
    <asp:Label id="lbMarkType" runat="server" />
    <asp:Label id="lbPlanSelf" runat="server" />
    <asp:Label id="lbExecutorName" runat="server" />
    <asp:Label id="lbExecutorCode1" runat="server" />
    <asp:Label id="lbExecutorCode" runat="server" />
    <asp:Label id="lbExecutorJobName1" runat="server" />
    <asp:Label id="lbExecutorDepartment1" runat="server" />
    <asp:Label id="lbExecutorDepartment" runat="server" />
    <asp:Label id="lbSuperiorName1" runat="server" />
    <asp:Label id="lbSuperiorJobName1" runat="server" />
    <asp:Label id="lbPlanUp" runat="server" />
    <asp:Label id="lbPlanComplete" runat="server" />
    <asp:Label id="lbMeanUp" runat="server" />
    <asp:Label id="lbMark" runat="server" />
    <asp:Label id="lbSelfSign" runat="server" />
    <asp:TextBox id="txtSelfSign" runat="server" />
    <asp:Label id="lbSelfSignDate" runat="server" />
    <asp:Label id="lbSeniorSign" runat="server" />
    <asp:TextBox id="txtSeniorSign" runat="server" />
    <asp:Label id="lbSeniorSignDate" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <asp:LinkButton id="lbPreTime" runat="server" />
    <asp:LinkButton id="lbNextTime" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" Text="保存" OnClientClick="spreadChanges();" />
    <asp:LinkButton id="lbEventRecord" runat="server" Text="事件记录" OnClientClick="window.open('EmpCriticalIncident.aspx?employeeID=' + f_val('drpEmp') + '&startDate=' + f_val('beginTime') + '&endDate=' + f_val('endTime')); return false;" />
    <asp:LinkButton id="lbStart_date" runat="server" />
    <asp:LinkButton id="lbImportLastPlan" runat="server" />
    <asp:LinkButton id="lbImportPlan" runat="server" />
    <asp:LinkButton id="lbIssurePlan" runat="server" Text="下达" OnClientClick="f_issue('1');" />
    <a href="javascript:f_issue('0'); __doPostBack('lbIssurePlan', '')">撤销下达</a>
    <asp:Panel id="plSuperiorName" runat="server" />
    <asp:Panel id="plMark" runat="server" />
    <asp:DropDownList id="drpEmp" runat="server" AutoPostBack="true" />
    <asp:DropDownList id="drpExmMode" runat="server" />
    <asp:Panel id="PanelYes" runat="server" />
    <asp:Panel id="PanelInfo" runat="server" />
    <input type="hidden" id="isOver" runat="server" />
    <input type="hidden" id="hdModifyXml" runat="server" />
    <asp:TextBox id="tbPlanComplete" runat="server" />
    <asp:TextBox id="tbMeanUp" runat="server" />
    <asp:TextBox id="tbMarkUp" runat="server" />
    <script type="text/javascript"><asp:Literal id="lt_script" runat="server" /></script>
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script type="text/javascript">
      // The plan's items are edited in place; 保存 hands the changed rows to hdModifyXml as KDSpread.GetDataTableByChangedXmlDoc reads them
      // (root/col the fields, each root/row the row's values in that order). A tick in a row's 选择 cell (FSelected) chooses it for 下达 / 撤销下达.
      var spread = document.getElementById("KDSpread1");
      if (spread) {
        [].forEach.call(spread.querySelectorAll("td[field]"), function (td) {
          if (td.getAttribute("field") != "FSelected") { td.contentEditable = "true"; return; }
          var box = document.createElement("input"); box.type = "checkbox"; td.textContent = ""; td.appendChild(box);
        });
        spread.oninput = function (e) { e.target.closest("tr").changed = true; };
      }
      function spreadChanges() {
        var h = document.getElementById("hdModifyXml"), esc = function (s) { return s.replace(/&/g, "&amp;").replace(/</g, "&lt;"); };
        var rows = spread ? [].filter.call(spread.rows, function (tr) { return tr.changed; }) : [];
        if (!rows.length) { h.value = ""; return; }
        h.value = "<root><col>" + [].map.call(rows[0].querySelectorAll("td[field]"), function (td) { return "<c>" + td.getAttribute("field") + "</c>"; }).join("") + "</col>"
          + rows.map(function (tr) { return "<row>" + [].map.call(tr.querySelectorAll("td[field]"), function (td) { return "<v>" + esc(td.textContent) + "</v>"; }).join("") + "</row>"; }).join("") + "</root>";
      }
      // 新增: an empty row at the spread's end, its cells those of the header's fields (the hidden ones hidden, FID empty).
      // What is typed in it goes to hdModifyXml on 保存 like a changed row; WorkItem.ModifyWorkItemData stores a row without
      // FID as a new item, and its filter (FItemName <> '' …) drops a row left blank.
      function f_addRow() {
        var head = spread.rows[0], tr = head.parentNode.appendChild(document.createElement("tr"));
        [].forEach.call(head.cells, function (th) {
          var td = tr.appendChild(document.createElement("td")), field = th.getAttribute("field");
          if (!field) { td.textContent = tr.rowIndex; return; }
          td.setAttribute("field", field); td.style.cssText = th.style.cssText;
          if (field != "FSelected") td.contentEditable = "true";
        });
      }
      // 下达 (1) or 撤销下达 (0) of the ticked items: their FIDs, comma-separated, and the type.
      function f_issue(type) {
        var ids = [];
        if (spread) [].forEach.call(spread.querySelectorAll("td[field=FSelected] input:checked"), function (b) { ids.push(b.closest("tr").querySelector("td[field=FID]").textContent); });
        document.getElementById("hdOtherWorkItemIds").value = ids.join(",");
        document.getElementById("hdIssureType").value = type;
      }
    </script>
    <a href="javascript:f_addRow()">新增</a>
    <a href="javascript:window.open('MyPlan_MarkView.aspx?ExecutorID=' + f_val('drpEmp') + '&StartTime=' + f_val('beginTime'))">评分查看</a>
    <a href="javascript:window.open('RecipientsList.aspx?SelEmpId=' + f_val('drpEmp') + '&CurrentPeriodID=' + f_val('hdCurPeriodID') + '&ForwardPeriodID=' + f_val('hdPerPeriodID'))">发送</a>
    <a href="javascript:window.open('MyPlanAllView.aspx?EmpId=' + f_val('drpEmp') + '&curDate=' + f_val('hdCurDate'))">全部计划</a>
    <a href="javascript:window.open('MyPlanInterval.aspx?employeeid=' + f_val('drpEmp'))">过程管理频度</a>
    <a href="javascript:window.open('SetSenddown.aspx')">指定下达人</a>
    <a href="javascript:window.open('MyPlanhelp.aspx')">帮助</a>
  </form>
</body>
</html>
