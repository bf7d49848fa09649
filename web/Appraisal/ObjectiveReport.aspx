<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveReport" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveReport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <asp:Label id="lblEmpName" runat="server" />
    <asp:Label id="lblUnitName" runat="server" />
    <a href="../Public/ReportFilter.aspx?Type=<%= Server.UrlEncode(Request["Type"]) %>&amp;path=../Appraisal/ObjectiveReport.aspx%3Fexamtype%3D<%= Server.UrlEncode(Request["examtype"]) %>">过滤</a>
    <a href="javascript:openChosen('ObjectiveReportView.aspx?id={1}&amp;number={0}')">查看</a><script type="text/javascript">
    var chosen = null;
    document.getElementById("myLedger").onclick = function (e) { var t = e.target; while (t && t.tagName != "TR") t = t.parentNode; if (t) chosen = t.cells; };
    function openChosen(url) { if (chosen) window.open(url.replace(/\{(\d)\}/g, function (m, c) { return chosen[c].innerText; })); }
    </script>
  </form>
</body>
</html>
