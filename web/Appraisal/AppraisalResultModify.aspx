<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.AppraisalResultModify" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResultModify</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnOK" runat="server" OnClientClick="spreadScores();" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <erp:KDErpButton id="btnCaculate" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdArrayID" runat="server" />
    <input type="hidden" id="hdArrayObjectiveScore" runat="server" />
    <input type="hidden" id="hdArraySurveyScore" runat="server" />
    <input type="hidden" id="hdArrayTotalScore" runat="server" />
    <input type="hidden" id="hdArrayToTalEditScore" runat="server" />
    <input type="hidden" id="hdArrayConvertResult" runat="server" />
    <input type="hidden" id="hdGatherIds" runat="server" />
    <script type="text/javascript">
      // The scores are edited in boxes in the spread's cells; the save hands each row's ID and scores to the hdArray inputs,
      // comma-separated in row order, as Save splits them.
      var spread = document.getElementById('KDSpread1');
      [].forEach.call(spread.querySelectorAll('td[field=ObjectiveScore],td[field=SurveyScore],td[field=TotalScore],td[field=ConvertResult]'), function (td) {
        var box = document.createElement('input'); box.value = td.textContent; box.size = 8; td.textContent = ''; td.appendChild(box);
      });
      function spreadScores() {
        var col = function (f) { return [].map.call(spread.querySelectorAll('td[field=' + f + ']'), function (td) { return (td.firstChild && td.firstChild.value !== undefined ? td.firstChild.value : td.textContent).replace(/,/g, '').trim(); }).join(','); };
        hdArrayID.value = col('ID'); hdArrayObjectiveScore.value = col('ObjectiveScore'); hdArraySurveyScore.value = col('SurveyScore');
        hdArrayTotalScore.value = col('TotalScore'); hdArrayConvertResult.value = col('ConvertResult');
      }
    </script>
  </form>
</body>
</html>
