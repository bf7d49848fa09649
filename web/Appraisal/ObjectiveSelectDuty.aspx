<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveSelectDuty" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveSelectDuty</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="f_return(true); return false;" />
    <erp:KDErpButton id="imgBtnSure1" runat="server" OnClientClick="f_return(false); return false;" />
    <erp:KDErpButton id="imgBtnClose" runat="server" OnClientClick="window.close(); return false;" />
    <asp:HyperLink id="hplSubject" runat="server" />
    <asp:HyperLink id="hplReceiveTime" runat="server" />
    <asp:HyperLink id="Hyperlink1" runat="server" />
    <kd:KDGrid id="dgItemListDuty" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="SerialNo" />
        <asp:BoundColumn DataField="Description" />
        <asp:TemplateColumn><ItemTemplate><%# ShowWeight(Eval("Weight")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript">
      // 所点的职责行（itemid 即职责 ID，description、weight）交回打开本页的新建/修改目标页：引用职责时目标内容为职责说明，
      // hdFlagValue 为 refduty、hdRefID 为职责 ID，方案按百分比定权重（IsRef）时权重一并带回；复制职责只带回内容。
      var row = null;
      document.onclick = function (e) { var r = e.target.closest("tr[itemid]"); if (r) row = r; };
      function f_return(isRef) {
        if (!row) return;
        var d = opener.document, set = function (id, v) { var el = d.getElementById(id); if (el) el.value = v; };
        set('txtContent', row.getAttribute('description'));
        set('hdFlagValue', isRef ? 'refduty' : ''); set('hdRefID', isRef ? row.getAttribute('itemid') : '');
        if ('<%= IsRef %>' == 'true' && parseFloat(row.getAttribute('weight')) >= 0) set('txtPercent', row.getAttribute('weight'));
        close();
      }
    </script>
  </form>
</body>
</html>
