<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.EmployeeEvaluationHistory" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeEvaluationHistory</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Panel id="lblUnit" runat="server" />
    <asp:Panel id="lblEmp" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <a href="javascript:openChosen('AppealMaintain.aspx?performerid={2}&amp;solutionid={3}&amp;periodid={1}')">申诉</a>
    <a href="javascript:openChosen('AppealMaintain.aspx?performerid={2}&amp;solutionid={3}&amp;periodid={1}&amp;actionfrom=view')">查看申诉</a>
    <script type="text/javascript">
    var chosen = null;
    document.getElementById("myLedger").onclick = function (e) { var t = e.target; while (t && t.tagName != "TR") t = t.parentNode; if (t) chosen = t.cells; };
    function openChosen(url) { if (chosen) window.open(url.replace(/\{(\d)\}/g, function (m, c) { return chosen[c].innerText; })); }
    </script>
  </form>
</body>
</html>
