<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalReport_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalReport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdradio" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <asp:TextBox id="txtGatherPeriodName" runat="server" />
    <input type="hidden" id="hdGatherPeriodId" runat="server" />
    <asp:TextBox id="txtSolution" runat="server" />
    <input type="hidden" id="hdSolutionId" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <asp:TextBox id="txtPerformer" runat="server" />
    <input type="hidden" id="hdperiodId" runat="server" />
    <input type="hidden" id="hdPerformerId" runat="server" />
    <asp:TextBox id="txtPerformerOrgUnit" runat="server" />
    <input type="hidden" id="hdPerformerOrgUnitId" runat="server" />
    <a href="PeriodQuery.aspx?Permission=<%= Request["advance"] %>&amp;type=" target="_blank">选择考核周期</a>
    <a href="HistoryPeriodSelect.aspx?Permission=<%= Request["advance"] %>&amp;examType=<%= Request["advance"] == "menuOrgUnit" ? "1" : "0" %>&amp;selectedUnitIds=<%= hdunitid.Value %>" target="_blank">选择历史考核周期</a>
    <a href="SolutionSelect.aspx?Permission=menu&amp;ExamType=<%= Request["advance"] == "menuOrgUnit" ? "1" : "0" %>&amp;selectedUnitIds=<%= hdunitid.Value %>" target="_blank">选择考核方案</a>
    <a href="javascript:void window.open('PeriodEmpSelect.aspx?periodId=' + v('hdperiodId') + '&amp;selectedUnitIds=' + v('hdunitid'))">选择考核对象</a>
    <label><input type="radio" name="mode" value="period" />考核周期</label> <label><input type="radio" name="mode" value="solution" />考核方案</label>
    <label><input type="radio" name="mode" value="gatherperiod" />汇总周期</label> <label><input type="radio" name="mode" value="date" />日期</label>
    <input type="date" id="txtDate" onchange="e('hdDate').value = this.value" /> <input type="date" id="txtDate1" onchange="e('hdDate1').value = this.value" />
    <script type="text/javascript">
      var e = function (id) { return document.getElementById(id); }, v = function (id) { return e(id).value; };
      // 查询方式 hdradio（未设时为考核周期）以单选框选，日期填入 hdDate、hdDate1
      if (v("hdradio") == "") e("hdradio").value = "period";
      var modes = document.getElementsByName("mode");
      for (var i = 0; i < modes.length; i++) { modes[i].checked = modes[i].value == v("hdradio"); modes[i].onclick = function () { e("hdradio").value = this.value; }; }
      e("txtDate").value = v("hdDate"); e("txtDate1").value = v("hdDate1");
      // 考核对象选择页交回的职员（";" 分隔）
      function f_setEmployees(ids, names) { e("hdPerformerId").value = ids; e("txtPerformer").value = names; }
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回、报表读的格式：
      // "方式~方案名,ID~~日期,日期~组织名,ID~~周期ID~周期名~汇总周期名,ID~考核对象名,ID"（menuOrgUnit 时考核对象为组织单元）
      function GetHighLevels() {
        var p = function (text, id) { return v(id) == "" ? "" : v(text) + "," + v(id); }, m = v("hdradio");
        var performer = <%= Request["advance"] == "menuOrgUnit" ? "p('txtPerformerOrgUnit', 'hdPerformerOrgUnitId')" : "p('txtPerformer', 'hdPerformerId')" %>;
        return [m, m == "solution" ? p("txtSolution", "hdSolutionId") : "", "", m == "date" ? v("hdDate") + "," + v("hdDate1") : "", p("txtUnitName", "hdunitid"), "",
          m == "period" ? v("hdperiodId") : "", m == "period" ? v("txtPeriodName") : "", m == "gatherperiod" ? p("txtGatherPeriodName", "hdGatherPeriodId") : "", performer].join("~");
      }
    </script>
  </form>
</body>
</html>
