<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.PositionCompetencyAssign" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionCompetencyAssign</title>
  <script type="text/javascript">
    // 选择素质指标：选择页交回所选素质指标的 ID（逗号分隔）
    function f_setCompetency(ids) { document.getElementById("hdCompetencyIds").value = ids;  }
    function showErrorMsg(msg) { alert(msg); }
    function f_closeWindow() { window.close(); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="document.getElementById('hdSubmitType').value = 'close'; __doPostBack('lbSure', ''); return false;" />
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
    <erp:KDXGrid id="KDXGridJob" runat="server">
      <erp:Header>
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDXGrid id="KDXGridPosition" runat="server">
      <erp:Header>
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
      </erp:Header>
    </erp:KDXGrid>
    <asp:LinkButton id="lbSure" runat="server" />
    <input type="hidden" id="hdCompetencyIds" runat="server" />
    <input type="hidden" id="hdRadio" runat="server" />
    <input type="hidden" id="hdSubmitType" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="javascript:window.open('CompetencyCategorySelect.aspx?multi=true')">选择素质指标</a>
  </form>
</body>
</html>
