<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.BatchAppraiseIFrame" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BatchAppraiseIFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <%= errorInfo %>
    <table><%= clientHtml %></table>
    <input type="hidden" id="procinstid" runat="server" />
    <input type="hidden" id="singelpersonid" runat="server" />
    <input type="hidden" id="singelprocinstid" runat="server" />
    <input type="hidden" id="positionid" runat="server" />
    <input type="hidden" id="objnum" runat="server" />
    <input type="hidden" id="empnum" runat="server" />
    <input type="hidden" id="inputtype" runat="server" />
    <input type="hidden" id="empids" runat="server" />
    <input type="hidden" id="empnames" runat="server" />
    <input type="hidden" id="procinstidarray" runat="server" />
    <input type="hidden" id="actinstidarray" runat="server" />
    <input type="hidden" id="objectiveweighttype" runat="server" />
    <input type="hidden" id="groupid" runat="server" />
    <input type="hidden" id="checkednamestr" runat="server" />
    <input type="hidden" id="hdCurrentActorId" runat="server" />
    <input type="hidden" id="hdActivityIndex" runat="server" />
    <input type="hidden" id="hddefaultempname" runat="server" />
    <input type="hidden" id="hddefaultunitname" runat="server" />
    <input type="hidden" id="hddefaultfullunitname" runat="server" />
    <input type="hidden" id="hdbackempname" runat="server" />
    <input type="hidden" id="hdIsShowCloseMsg" runat="server" />
    <input type="hidden" id="hdAllPerformerId" runat="server" />
    <input type="hidden" id="hdPoint_LevelInfo" runat="server" />
    <input type="hidden" id="msgid" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <input type="button" value="保存" onclick="f_batchsave(2)" />
    <input type="button" value="提交" onclick="f_batchsave(1)" />
    <script type="text/javascript">
      // 评分格 td_mark$人$目标（人 = 列 j，目标 = 行 i）：value 为分数（inputtype 0）或“等级ID|分值”（inputtype 1），name 为“权重|目标ID”，
      // canedit 为 true 时可评。取得焦点时放进一个分数框（或按 hdPoint_LevelInfo “ID~分值~名称^…” 的等级下拉框），离开时记回格内并重算该人的小计 sum$j：
      // 各分数乘目标权重（按分值时为 100）除以 100 之和，同评估表（推断）。
      var minScore = parseFloat("<%= minScore %>"), maxScore = parseFloat("<%= maxScore %>");
      var overrun = <%= ScoreOverrun == Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ScoreOverrunEnum.Overrun ? "true" : "false" %>;
      function f_hd(id) { return document.getElementById(id).value; }
      function f_cell(j, i) { return document.getElementById("td_mark$" + j + "$" + i); }
      function f_td_onfocus(td, j, i) {
        if (td.getAttribute("canedit") != "true" || td.firstChild && td.firstChild.nodeType == 1) return;
        var old = td.getAttribute("value") || "", box;
        if (f_hd("inputtype") == "1") {
          box = document.createElement("select");
          box.options.add(new Option("", ""));
          var levels = f_hd("hdPoint_LevelInfo") == "" ? [] : f_hd("hdPoint_LevelInfo").split("^");
          for (var k = 0; k < levels.length; k++) {
            var l = levels[k].split("~");
            box.options.add(new Option(l[2], l[0] + "|" + l[1], false, (l[0] + "|").toLowerCase() == (old.split("|")[0] + "|").toLowerCase()));
          }
        } else {
          box = document.createElement("input");
          box.type = "text";
          box.style.width = "50px";
          box.value = old;
        }
        box.onblur = function () { f_td_setpoint(td, box, j, old); };
        td.innerHTML = "";
        td.appendChild(box);
        box.focus();
      }
      function f_td_setpoint(td, box, j, old) {
        var v = box.value, text = v;
        if (box.tagName == "SELECT") {
          text = box.selectedIndex > 0 ? box.options[box.selectedIndex].text : "";
        } else if (v != "" && (isNaN(v) || (!overrun && (parseFloat(v) < minScore || parseFloat(v) > maxScore)))) {
          alert(overrun ? "对不起，“评分”的内容不是数字！" : "对不起，“评分”的内容不是数字，或不在" + minScore + "－" + maxScore + "之间！");
          v = old;
          text = old;
        }
        td.setAttribute("value", v);
        td.innerHTML = "";
        td.appendChild(document.createTextNode(text));
        f_sum(j);
      }
      function f_sum(j) {
        var total = 0, byScore = /score/i.test(f_hd("objectiveweighttype")), scored = false;
        for (var i = 0; i < parseInt(f_hd("objnum"), 10); i++) {
          var td = f_cell(j, i);
          if (td == null || !td.getAttribute("name")) continue;
          var v = td.getAttribute("value") || "", p = parseFloat(f_hd("inputtype") == "1" ? v.split("|")[1] : v);
          if (isNaN(p)) continue;
          scored = true;
          total += p * (byScore ? 100 : parseFloat(td.getAttribute("name").split("|")[0])) / 100;
        }
        var sum = document.getElementById("sum$" + j);
        if (sum && scored) sum.value = total.toFixed(2);
        return total;
      }
      // 勾选的人才保存或提交；其姓名记入 checkednamestr（逗号相连）
      function f_checkclick(empId, actInstId, procInstId, index) {
        var names = [];
        for (var k = 0; k < parseInt(f_hd("empnum"), 10); k++) {
          var c = document.getElementById("check$" + k);
          if (c && c.checked && !c.disabled) names.push(c.name.split("$")[3]);
        }
        document.getElementById("checkednamestr").value = names.join(",");
      }
      // 选中的人：其 ID、目标流程、职位与姓名、单位记入各隐藏框
      function f_radiocheck(empId, procInstId, positionId, index, empName, unitName, fullUnitName, positionName) {
        document.getElementById("singelpersonid").value = empId;
        document.getElementById("singelprocinstid").value = procInstId;
        document.getElementById("positionid").value = positionId;
        document.getElementById("hddefaultempname").value = empName;
        document.getElementById("hddefaultunitname").value = unitName;
        document.getElementById("hddefaultfullunitname").value = fullUnitName;
      }
      // 该人的评估表（批量评估表的场合，isBatch=true；只看时 ReadOnly=true）：填写总结与评语（推断）。
      // 同流程消息的地址只带 PeriodId 与 EmployeeId（页面再带 ObjectiveProcInstsId 时两路各绑一次，合计翻倍）
      function f_viewsummary(empId, procInstId, actInstId, readOnly, index) {
        window.open("ObjectiveAppraisalForm.aspx?PeriodId=<%= Server.UrlEncode(Request["periodid"]) %>&EmployeeId=" + empId
          + "&activityInstId=" + actInstId + "&isBatch=true&ReadOnly=" + readOnly + "&msgid=<%= Server.UrlEncode(Request["msgid"]) %>");
      }
      // 等级框中回车不提交表单，只读框中退格不让浏览器后退
      function onkeydownEvent() {
        var e = window.event, t = e && (e.target || e.srcElement);
        if (e && (e.keyCode == 13 || (e.keyCode == 8 && t && (t.readOnly || t.disabled)))) { e.preventDefault(); return false; }
        return true;
      }
      // 保存（flag 2）或提交（flag 1）勾选的人：考核流程服务的 BatchSaveInputInfo，各人的目标流程、活动实例、任务以逗号相连，
      // 小计与“分数|目标ID”（或“等级ID|分值|目标ID”）以 $ 相连，绩效等级“名称$ID”以逗号相连并编码
      function f_batchsave(flag) {
        var procs = f_hd("procinstidarray").split(","), acts = f_hd("actinstidarray").split(",");
        var p = [], a = [], asg = [], totals = [], points = [], levels = [], hasLevel = false, e = encodeURIComponent;
        for (var k = 0; k < parseInt(f_hd("empnum"), 10); k++) {
          var c = document.getElementById("check$" + k);
          if (!c || !c.checked || c.disabled) continue;
          p.push(procs[k]); a.push(acts[k]); asg.push(c.name.split("$")[4]);
          var row = [];
          for (var i = 0; i < parseInt(f_hd("objnum"), 10); i++) {
            var td = f_cell(k, i);
            if (td && td.getAttribute("name")) row.push((td.getAttribute("value") || (f_hd("inputtype") == "1" ? "|" : "")) + "|" + td.getAttribute("name").split("|")[1]);
          }
          points.push(row.join(","));
          totals.push(f_sum(k).toFixed(2));
          var d = document.getElementById("ddl$" + k + "$" + f_hd("objnum")), t = document.getElementById("txt$" + k + "$" + f_hd("objnum"));
          var level = d && d.selectedIndex > 0 ? d.options[d.selectedIndex].text + "$" + d.value : t && !t.readOnly && !t.disabled && t.value != "" ? t.value + "$" : "";
          if (level != "") hasLevel = true;
          levels.push(level);
        }
        if (p.length == 0) { alert("请勾选要保存或提交的人！"); return; }
        var x = new XMLHttpRequest();
        x.open("POST", "AppraiseProcessService.asmx/BatchSaveInputInfo", true);
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.onload = function () {
          if (x.status != 200) { alert(x.responseText); return; }
          alert(flag == 1 ? "提交成功！" : "保存成功！");
          location.reload();
        };
        x.send("objectiveProcInstId=" + e(p.join(",")) + "&wfActivityInstId=" + e(a.join(",")) + "&totalPoint=" + e(totals.join("$"))
          + "&levelScoreType=" + (f_hd("inputtype") == "1" ? 1 : 0) + "&pointData=" + e(points.join("$")) + "&remark=&flag=" + flag
          + "&feedback=&messageid=<%= Server.UrlEncode(Request["msgid"]) %>&assignmentid=" + e(asg.join(",")) + "&backActvitiId="
          + "&appraiselevels=" + (hasLevel ? e(e(levels.join(","))) : "") + "&proxyID=");
      }
      // 可评的格子可以点中（取得焦点）
      var marks = document.querySelectorAll("td[canedit='true']");
      for (var m = 0; m < marks.length; m++) marks[m].tabIndex = 0;
      f_checkclick();
    </script>
  </form>
</body>
</html>
