<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ProcessControlReport" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessControlReport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <input type="hidden" id="hdType" runat="server" />
    <a href="../Public/ReportFilter.aspx?Type=ProcessControlReport&amp;path=<%= Server.UrlEncode("../Appraisal/ProcessControlReport.aspx?status=" + Request["status"] + "&ExamType=" + Request["ExamType"]) %>">过滤</a>
    <a href="ProcessControlReport_Statistics.aspx?advance=<%= Request["ExamType"] == "1" ? "menuOrgUnit" : "menuPersonal" %>" target="_blank">统计</a>
    <a href="SendMsgForAppraiseNotFinish.aspx" target="_blank">催办</a>
    <a href="javascript:openChosen('ProcessControl_Reset.aspx?examType=<%= Request["ExamType"] %>&amp;EmpId={2}&amp;PeriodId={3}')">重新启动</a>
    <a href="javascript:openChosen('ProcessControl_QIndividual_Frame.aspx?ExamType=<%= Request["ExamType"] %>&amp;status=<%= Request["status"] %>&amp;EmployeeId={2}&amp;PeriodId={3}&amp;Id={2}')">360度考核进度</a>
    <a href="javascript:openChosen('ProcessControl_QSendAgain.aspx?ExamType=<%= Request["ExamType"] %>&amp;EmpId={2}&amp;PeriodId={3}&amp;Id={2}')">重新发送问卷</a>
    <script type="text/javascript">
    var chosen = null;
    document.getElementById("myLedger").onclick = function (e) { var t = e.target; while (t && t.tagName != "TR") t = t.parentNode; if (t) chosen = t.cells; };
    function openChosen(url) { if (chosen) window.open(url.replace(/\{(\d)\}/g, function (m, c) { return chosen[c].innerText; })); }
    </script>
  </form>
</body>
</html>
