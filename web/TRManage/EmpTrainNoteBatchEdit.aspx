<%@ Page Language="C#" ValidateRequest="false" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.EmpTrainNoteBatchEdit" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpTrainNoteBatchEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <asp:LinkButton id="lbnSave" runat="server" Text="保存" OnClientClick="spreadChanges();" />
    <input type="hidden" id="hdChangeXML" runat="server" />
    <script>
      // The spread's cells are edited in place; the save hands the changed rows to hdChangeXML as KDSpread.GetDataTableByChangedXmlDoc
      // reads them: root/col lists the fields, each root/row the row's values in that order.
      var spread = document.getElementById('KDSpread1');
      [].forEach.call(spread.querySelectorAll('td[field]'), function (td) { td.contentEditable = 'true'; });
      spread.oninput = function (e) { e.target.closest('tr').changed = true; };
      function spreadChanges() {
        var esc = function (s) { return s.replace(/&/g, '&amp;').replace(/</g, '&lt;'); }, rows = [].filter.call(spread.rows, function (tr) { return tr.changed; });
        if (!rows.length) { hdChangeXML.value = ''; return; }
        hdChangeXML.value = '<root><col>' + [].map.call(rows[0].querySelectorAll('td[field]'), function (td) { return '<c>' + td.getAttribute('field') + '</c>'; }).join('') + '</col>'
          + rows.map(function (tr) { return '<row>' + [].map.call(tr.querySelectorAll('td[field]'), function (td) { return '<v>' + esc(td.textContent) + '</v>'; }).join('') + '</row>'; }).join('') + '</root>';
      }
    </script>
  </form>
</body>
</html>
