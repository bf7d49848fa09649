<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalResultReport" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResultReport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="../Public/ReportFilter.aspx?Type=AppraisalResultReport&amp;path=<%= Server.UrlEncode("../Appraisal/AppraisalResultReport.aspx?status=" + Request["status"] + "&ExamType=" + Request["ExamType"]) %>">过滤</a>
    <a href="AppraisalResultReport_Static.aspx" target="_blank">统计</a>
    <a href="javascript:openChosen('ObjectiveAppraisalHistoryModify.aspx?ExamType=0&amp;performerId={2}&amp;periodId={3}')">录入结果</a>
    <a href="javascript:openChosen('APResultWizard1.aspx?examType=0&amp;status=menu1&amp;periodName=&amp;periodId={3}')">导入结果</a>
    <script type="text/javascript">
    var chosen = null;
    document.getElementById("myLedger").onclick = function (e) { var t = e.target; while (t && t.tagName != "TR") t = t.parentNode; if (t) chosen = t.cells; };
    function openChosen(url) { if (chosen) window.open(url.replace(/\{(\d)\}/g, function (m, c) { return chosen[c].innerText; })); }
    </script>
  </form>
</body>
</html>
