<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodKPIDrop" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodKPIDrop</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgHightLevel" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="f_chosenKPIs();" />
    <script type="text/javascript">
      // 删除指标: the KPIs clicked in the opener's list (PeriodGroupObjectiveList's dgKPI rows carry itemid and level), comma-separated, in the same order.
      function f_chosenKPIs() {
        var rows = window.opener ? opener.document.querySelectorAll("#dgKPI tr.chosen[itemid]") : [];
        document.getElementById("ids").value = [].map.call(rows, function (r) { return r.getAttribute("itemid"); }).join(",");
        document.getElementById("hdLevels").value = [].map.call(rows, function (r) { return r.getAttribute("level"); }).join(",");
      }
    </script>
    <asp:Label id="ltDeleteItemInfo" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="ids" runat="server" />
    <input type="hidden" id="hdLevels" runat="server" />
  </form>
</body>
</html>
