<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalReport" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalReport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <input type="hidden" id="hdFormulaId" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <asp:LinkButton id="lbInsertFormula" runat="server" />
    <asp:LinkButton id="lbDeleteFormula" runat="server" Text="删除等级转换公式" OnClientClick="if (!chosen) return false; document.getElementById('hdPeriodId').value = chosen[3].textContent;" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="../Public/ReportFilter.aspx?Type=AppraisalReport&amp;path=<%= Server.UrlEncode("../Appraisal/AppraisalReport.aspx?status=" + Request["status"] + "&ExamType=" + Request["ExamType"]) %>">过滤</a>
    <a href="AppraisalReport_Statistics.aspx?advance=<%= Request["ExamType"] == "1" ? "menuOrgUnit" : "menuPersonal" %>" target="_blank">统计</a>
    <a href="AppraisalReport_Search.aspx" target="_blank">查询</a>
    <a href="javascript:openChosen('AppraisalResult_Audit.aspx?examType=<%= Request["ExamType"] %>&amp;IDs={1}')">审核</a>
    <a href="javascript:openChosen('AppraisalResult_antiAudit.aspx?examType=<%= Request["ExamType"] %>&amp;IDs={1}')">反审核</a>
    <a href="javascript:openChosen('AppraisalReport_PatchInput.aspx?examType=<%= Request["ExamType"] %>&amp;id={1}')">修订结果</a>
    <a href="javascript:openChosen('AppraisalResultModify.aspx?examType=<%= Request["ExamType"] %>&amp;periodid={3}&amp;ids={1}')">批量修订</a>
    <a href="javascript:openChosen('AppraisalReport_Questionary.aspx?ExamType=<%= Request["ExamType"] %>&amp;EmployeeId={2}&amp;PeriodId={3}&amp;Id={2}')">360度反馈</a>
    <a href="javascript:openChosen('AppraisalReport_HistoryQuestionary.aspx?EmployeeId={2}&amp;PeriodId={3}')">历史360度反馈</a>
    <a href="javascript:openChosen('EmployeeEvaluationHistory.aspx?examtype=<%= Request["ExamType"] %>&amp;EmployeeID={2}')">历史考核结果</a>
    <a href="javascript:openChosen('APDPeriodActualDetail.aspx?examtype=<%= Request["ExamType"] %>&amp;empId={2}')">业务完成数据</a>
    <a href="javascript:openChosen('SelectSortSolution.aspx?examType=<%= Request["ExamType"] %>&amp;gatherPeriod={4}')">结果排序</a>
    <script type="text/javascript">
    var chosen = null;
    document.getElementById("myLedger").onclick = function (e) { var t = e.target; while (t && t.tagName != "TR") t = t.parentNode; if (t) chosen = t.cells; };
    // 所选行的考核周期用公式列表所选的等级转换公式（lbInsertFormula 读 hdFormulaId、hdPeriodId）
    function setFormula(id, name) { if (!chosen || !id) return; document.getElementById('hdFormulaId').value = id; document.getElementById('hdPeriodId').value = chosen[3].textContent; setTimeout(function () { __doPostBack('lbInsertFormula', ''); }, 0); }
    function openChosen(url) { if (chosen) window.open(url.replace(/\{(\d)\}/g, function (m, c) { return chosen[c].textContent; })); }
    </script>
    
    <a href="javascript:openChosen('RefSortSolution.aspx?examType=<%= Request["ExamType"] %>&amp;periodId={3}')">引用排序结果</a>
    <a href="../FormulaManage/FormulaEditFrame.aspx?type=2" target="_blank">等级转换公式</a>
    <a href="../FormulaManage/FormulaList.aspx?type=2" target="_blank">选用等级转换公式</a>
  </form>
  <form method="post" action="AppraisalReport_BatchPatchInput.aspx" target="_blank"><input type="hidden" name="hdParam" /><input type="submit" value="批量结果修订" onclick="if (chosen) this.form.hdParam.value = chosen[1].textContent;" /></form>
</body>
</html>
