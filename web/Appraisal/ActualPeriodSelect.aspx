<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualPeriodSelect" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualPeriodSelect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="if (row) { opener.f_setActualPeriod(row.getAttribute('itemid'), row.cells[1].textContent.trim()); window.close(); } return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="ValidFrom" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="ValidTo" DataFormatString="{0:yyyy-MM-dd}" />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript">
      // 所点的期间行（KDGrid 的行带 itemid 即期间 ID，第二格为期间名称），确定交给打开本页的页面的 f_setActualPeriod
      var row = null;
      document.onclick = function (e) { var r = e.target.closest("tr[itemid]"); if (r) row = r; };
    </script>
  </form>
</body>
</html>
