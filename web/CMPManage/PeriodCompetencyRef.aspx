<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.PeriodCompetencyRef" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodCompetencyRef</title>
  <script type="text/javascript">
    // 选择素质指标：选择页交回所选素质指标的 ID（逗号分隔）
    function f_setCompetency(ids) { document.getElementById("hdCompetencyIds").value = ids; __doPostBack("lbCompetency", ""); }
    function showErrorMsg(msg) { alert(msg); }
    // 各行的绩效指标类型：本分组的末级指标类型（KPICategoryParam："名称|,…$,ID|,…"）
    window.onload = function () {
      var p = "<%= KPICategoryParam %>".split("$,"), names = p[0] ? p[0].split("|,") : [], values = p.length > 1 ? p[1].split("|,") : names;
      for (var r = 0, select; (select = document.getElementsByName("KDXGridCompetency$" + r + "$0")[0]); r++)
        for (var i = 0; i < names.length; i++) select.options.add(new Option(names[i], values[i]));
    };
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <a href="javascript:window.open('CompetencyCategorySelect.aspx?multi=true')">选择素质指标</a>
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="document.getElementById('hdActionType').value = 'saveandclose'; __doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbCompetency" runat="server" />
    <erp:KDXGrid id="KDXGridCompetency" runat="server">
      <erp:Header>
        <erp:HeaderColumn Type="select" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
      </erp:Header>
    </erp:KDXGrid>
    <input type="hidden" id="hdCompetencyIds" runat="server" />
    <input type="hidden" id="hdActionType" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
