<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveAppraisalForm" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="uc1" TagName="AppraiseProcessFormControl" Src="~/Appraisal/AppraiseProcessFormControl.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveAppraisalForm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="msgid" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <uc1:AppraiseProcessFormControl id="appraiseProcessFormControl" runat="server" />
    <a href="ObjectiveAppraisalHelp.aspx?minScore=<%= _miniScore %>&amp;maxScore=<%= _maxScore %>" target="_blank">评分说明</a>
    <a href="AppraiseGuide.aspx?periodId=<%= _period == null ? "" : _period.Id.ToString() %>" target="_blank">评价指南</a>
    <a href="AppraiseSummarize.aspx?performerId=<%= _performerId %>&amp;periodId=<%= _period == null ? "" : _period.Id.ToString() %>&amp;isFromObjectiveForm=true" target="_blank">绩效总结</a>
    <a href="FillFeedback.aspx" target="_blank">退回意见</a>
    <a href="MyPlanViewFrame.aspx?empId=<%= _performerId %>&amp;pageFlag=&amp;isFirstViewMess=" target="_blank">我的计划</a>
    <% if (appraiseProcessFormControl.EditDataColumnIndex != -1) { %>
    <input type="button" value="保存" onclick="f_save(2)" />
    <input type="button" value="提交" onclick="f_save(1)" />
    <% } %>
    <script type="text/javascript">
      // 评分控件的评分框：取得焦点时全选；只收数字、小数点与负号；离开时查其为数字、在方案的评分范围内（允许突破评分范围时不查范围）、至多两位小数
      function point_onfocus(o) { o.select(); return true; }
      function point_onkeypress(o) { var k = event.keyCode || event.which; return (k >= 48 && k <= 57) || k == 46 || k == 45; }
      function point_onchange(o) {
        var v = o.value, overrun = <%= appraiseProcessFormControl.ScoreOverrun == Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ScoreOverrunEnum.Overrun ? "true" : "false" %>;
        if (o.tagName != "INPUT") return true;
        if (v == "" || isNaN(v) || (!overrun && (v < <%= appraiseProcessFormControl.MinWeight %> || v > <%= appraiseProcessFormControl.MaxWeight %>))) {
          alert(overrun ? "对不起，“评分”的内容不能为空或不是数字" : "对不起，“评分”的内容不能为空或不是数字，且必须在0－<%= appraiseProcessFormControl.MaxWeight.ToString("0.##") %>之间！"); return false;
        }
        if (/\.\d{3,}$/.test(v)) { alert("“评分”至多能保留两位小数！"); return false; }
        return true;
      }
      // 评语标题的箭头收起、展开其评语；双击目标行查看该目标（推断：ObjectiveView 以 id 读目标）
      function f_rowimgclick(img) { var r = img.parentNode.parentNode.nextElementSibling; r.style.display = r.style.display == "none" ? "" : "none"; return false; }
      function OntdClick(id) { window.open("ObjectiveView.aspx?id=" + id); }
<% if (appraiseProcessFormControl.EditDataColumnIndex != -1) { %>
      // 本节点的评分由考核流程服务的 SaveInputInfo 保存：各目标的分数（或所选评分等级“ID|分数”）按目标顺序以逗号相连，节点得分为各分数乘
      // 目标权重（按分值时为 100）除以 100 之和；flag 1 提交到下一节点，2 只保存（推断：两个按钮）；评语与绩效等级“名称$ID”经服务再解码一次
      function f_save(flag) {
        var rows = document.querySelectorAll("tr[itemid]"), points = [], total = 0, e = encodeURIComponent, level = "";
        for (var i = 0; i < rows.length; i++) {
          var c = rows[i].querySelector("input,select"), v = c ? c.value : "";
          if (c && !point_onchange(c)) return;
          points.push(v);
          total += (parseFloat(c && c.tagName == "SELECT" ? v.split("|")[1] : v) || 0) * <%= appraiseProcessFormControl.ObjectiveWeightType == Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ObjectiveWeightEnum.MaxScore ? "100" : "parseFloat(rows[i].cells[1].innerHTML)" %> / 100;
        }
<% if (appraiseProcessFormControl.IsCanInputLevel) { %>
        var d = document.getElementById("<%= appraiseProcessFormControl.FindControl("ddlAppLevelList").ClientID %>"), t = document.getElementById("<%= appraiseProcessFormControl.FindControl("txtAppraiseLevel").ClientID %>");
        level = d.selectedIndex > 0 ? d.options[d.selectedIndex].text + "$" + d.value : t.value == "" ? "" : t.value + "$";
<% } %>
        var x = new XMLHttpRequest();
        x.open("POST", "AppraiseProcessService.asmx/SaveInputInfo", false);
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.send("objectiveProcInstId=<%= _objectiveProcInsts.Id %>&wfActivityInstId=<%= Request["activityInstId"] %>&totalPoint=" + total.toFixed(2)
          + "&levelScoreType=<%= (int)appraiseProcessFormControl.LevelScoreType %>&pointData=" + e(points.join(",")) + "&remark=" + e(e(<%= appraiseProcessFormControl.IsAllowRemark ? appraiseProcessFormControl.RemarkControlClientId + ".value" : "\"\"" %>))
          + "&flag=" + flag + "&feedback=&msgid=" + document.getElementById("msgid").value + "&isBatch=false&assignmentid=<%= Request["assignmentid"] %>&backActvitiId=&appraiseLevelInfo="
          + e(e(level)) + "&proxyID=");
        var r = x.responseXML && x.responseXML.documentElement ? x.responseXML.documentElement.textContent : x.responseText;
        if (r != "true") { alert(r); return; }
        if (flag == 1) window.close(); else location.reload();
      }
<% } %>
    </script>
    <script type="text/javascript">
      // 评分控件各行的等级下拉框（ddl）选中已存的等级：控件的 dropdownvalues 按行序记“等级ID|分值,”
      (function () {
        var v = "<%= appraiseProcessFormControl.dropdownvalues %>".split(","), l = document.querySelectorAll("select[name$='$ddl']");
        for (var i = 0; i < l.length && i < v.length; i++)
          for (var k = 0; k < l[i].options.length; k++) if (l[i].options[k].value == v[i]) l[i].selectedIndex = k;
      })();
    </script>
  </form>
</body>
</html>
