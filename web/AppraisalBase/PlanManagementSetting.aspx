<%@ Page Language="C#" ValidateRequest="false" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.PlanManagementSetting" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PlanManagementSetting</title>
  <script type="text/javascript">
    // The save's result: lbSave_Click hands f_savesuccess(true) or (false).
    function f_savesuccess(ok) { alert(ok ? "保存成功！" : "保存失败！"); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="MessInfo" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" Text="保存" OnClientClick="spreadChanges();" />
    <input type="hidden" id="hdModifyXml" runat="server" />
    <script type="text/javascript">
      // The spread's cells are edited in place; the save hands the changed rows to hdModifyXml as KDSpread.GetDataTableByChangedXmlDoc
      // reads them: root/col lists the fields, each root/row the row's values in that order (显示: 1 or 0).
      var spread = document.getElementById('KDSpread1');
      if (spread) {
        [].forEach.call(spread.querySelectorAll('td[field]'), function (td) { td.contentEditable = 'true'; });
        spread.oninput = function (e) { e.target.closest('tr').changed = true; };
      }
      function spreadChanges() {
        var h = document.getElementById('hdModifyXml'), esc = function (s) { return s.replace(/&/g, '&amp;').replace(/</g, '&lt;'); };
        var rows = spread ? [].filter.call(spread.rows, function (tr) { return tr.changed; }) : [];
        if (!rows.length) { h.value = ''; return; }
        h.value = '<root><col>' + [].map.call(rows[0].querySelectorAll('td[field]'), function (td) { return '<c>' + td.getAttribute('field') + '</c>'; }).join('') + '</col>'
          + rows.map(function (tr) { return '<row>' + [].map.call(tr.querySelectorAll('td[field]'), function (td) { return '<v>' + esc(td.textContent) + '</v>'; }).join('') + '</row>'; }).join('') + '</root>';
      }
    </script>
    <input type="hidden" id="hdPageType" runat="server" />
    <script type="text/javascript"><asp:Literal id="lt_script" runat="server" /></script>
  </form>
</body>
</html>
