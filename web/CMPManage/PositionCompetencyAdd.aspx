<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.PositionCompetencyAdd" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionCompetencyAdd</title>
  <script type="text/javascript">
    // 选择素质指标：选择页交回所选素质指标的 ID（逗号分隔）
    function f_setCompetency(ids) { document.getElementById("hdCompetencyIds").value = ids; __doPostBack("lbCompetency", ""); }
    function showErrorMsg(msg) { alert(msg); }
    // 所选素质指标各行的级别（ClientGetData?source=getCmpStandardXml 交回"名称|,…$,ID|,…"）与重要性（ImportParam）的选项
    function f_options(select, param) {
      var p = param.split("$,"), names = p[0] ? p[0].split("|,") : [], values = p.length > 1 ? p[1].split("|,") : names;
      for (var i = 0; i < names.length; i++) select.options.add(new Option(names[i], values[i]));
    }
    window.onload = function () {
      var ids = document.getElementById("hdCompetencyIds").value.split(",");
      for (var r = 0; r < ids.length; r++) {
        var level = document.getElementsByName("KDXGridCompetency$" + r + "$3")[0], keenness = document.getElementsByName("KDXGridCompetency$" + r + "$4")[0];
        if (!level) continue;
        var x = new XMLHttpRequest();
        x.open("POST", "ClientGetData.aspx?source=getCmpStandardXml", false);
        x.send("<root>" + ids[r] + "</root>");
        f_options(level, x.responseText);
        f_options(keenness, "<%= ImportParam %>");
      }
    };
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDXGrid id="KDXGridCompetency" runat="server">
      <erp:Header>
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="select" />
        <erp:HeaderColumn Type="select" />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDXGrid id="KDXGridJob" runat="server" />
    <erp:KDXGrid id="KDXGridPosition" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbCompetency" runat="server" />
    <asp:LinkButton id="lbJob" runat="server" />
    <input type="hidden" id="hdCompetencyIds" runat="server" />
    <input type="hidden" id="hdJobIds" runat="server" />
    <input type="hidden" id="hdRadio" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="imgBtnCompetency" runat="server" OnClientClick="window.open('CompetencyCategorySelect.aspx?multi=true'); return false;" />
  </form>
</body>
</html>
