<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.EmpSurveySelectPeriod" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpSurveySelectPeriod</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="if (row) { opener.document.getElementById('hdPeriodId').value = row.getAttribute('itemid'); opener.document.getElementById('txtPeriod').value = row.getAttribute('name'); window.close(); } return false;" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="SolutionName" />
        <asp:BoundColumn DataField="PeriodName" />
        <asp:BoundColumn DataField="PeriodFrom" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="PeriodTo" DataFormatString="{0:yyyy-MM-dd}" />
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <asp:CheckBox id="cbxIsShowExaminingPeriod" runat="server" AutoPostBack="true" />
    <script type="text/javascript">
      // 所点的周期行（KDGrid 的行带 itemid 即 PeriodID、name 即 PeriodName），确定交回打开本页的高级页面的 hdPeriodId、txtPeriod
      var row = null;
      document.onclick = function (e) { var r = e.target.closest("tr[itemid]"); if (r) row = r; };
    </script>
  </form>
</body>
</html>
