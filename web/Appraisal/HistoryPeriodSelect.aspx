<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.HistoryPeriodSelect" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HistoryPeriodSelect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="f_sure(); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <asp:CheckBox id="cbxIsShowDropUnitPeriod" runat="server" AutoPostBack="true" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="SolutionName" />
        <asp:BoundColumn DataField="PeriodName" />
        <asp:BoundColumn DataField="PeriodFrom" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="PeriodTo" DataFormatString="{0:yyyy-MM-dd}" />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript">
      // 所点的周期行（KDGrid 的行带 itemid 即 PeriodID、name 即 PeriodName、solutionName 即方案名称），确定交回打开本页的
      // 考核结果报表高级页面的 hdPeriodId 与 txtPeriodSolutionName（其高级条件以逗号分隔名称与 ID，名称中的逗号去掉）
      var row = null;
      document.onclick = function (e) { var r = e.target.closest("tr[itemid]"); if (r) row = r; };
      function f_sure() {
        if (!row) return;
        opener.document.getElementById('hdPeriodId').value = row.getAttribute('itemid');
        opener.document.getElementById('txtPeriodSolutionName').value = (row.getAttribute('solutionName') + ' ' + row.getAttribute('name')).replace(/[,~]/g, ' ');
        close();
      }
    </script>
  </form>
</body>
</html>
