<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.EditActualPeriod" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EditActualPeriod</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnOK" runat="server" OnClientClick="f_collect();" />
    <erp:KDErpButton id="btnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <input type="hidden" id="HiddenFormula" runat="server" />
    <input type="hidden" id="HiddenNewIds" runat="server" />
    <input type="hidden" id="hdNameIDXml" runat="server" />
    <input type="hidden" id="hdOldPeriodNames" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script type="text/javascript">
      // 每行的新业务期间：“选择”打开业务统计期间选择页，交回的期间填入该行的 FNewName、FNewID；确定时各行的新 ID 以逗号、
      // 新名称以 ^ 连接（按行序，未选的行为空）放入 HiddenNewIds、hdOldPeriodNames，如 btnOk_Click 所分
      var spread = document.getElementById('KDSpread1'), row = null;
      if (spread) [].forEach.call(spread.querySelectorAll('td[field=FNewName]'), function (td) {
        var a = document.createElement('a'); a.href = 'ActualPeriodSelect.aspx'; a.target = '_blank'; a.textContent = '选择';
        a.onclick = function () { row = td.parentNode; };
        td.appendChild(a);
      });
      function f_setActualPeriod(id, name) {
        if (!row) return;
        row.querySelector('td[field=FNewID]').textContent = id;
        var td = row.querySelector('td[field=FNewName]'); td.firstChild.nodeType == 3 ? td.firstChild.nodeValue = name : td.insertBefore(document.createTextNode(name), td.firstChild);
      }
      function f_collect() {
        var col = function (f) { return [].map.call(spread.querySelectorAll('td[field=' + f + ']'), function (td) { return td.firstChild && td.firstChild.nodeType == 3 ? td.firstChild.nodeValue : ''; }); };
        document.getElementById('HiddenNewIds').value = col('FNewID').join(',');
        document.getElementById('hdOldPeriodNames').value = col('FNewName').join('^');
      }
    </script>
  </form>
</body>
</html>
