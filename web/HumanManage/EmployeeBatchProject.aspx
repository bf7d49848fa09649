<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeBatchProject" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeBatchProject</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="tbList" runat="server" />
    <script type="text/javascript">
      // 每行：表的勾选框（该表第一行，单元格带 TableSysName）、字段的勾选框、字段名（带 FieldSysName）；行的 Type 为 Single 或 Multi
      function rowsOf(table) {
        var rows = [], all = document.getElementById('tbList').rows;
        for (var i = 0; i < all.length; i++)
          if (all[i].cells.length == 3 && all[i].cells[2].getAttribute('FieldSysName') && (table == null || all[i].cells[0].getAttribute('TableSysName') == table)) rows.push(all[i]);
        return rows;
      }
      // 勾选（取消）一张表时勾选（取消）它的全部字段（推断）
      function cbxTable_onclick(cbx) {
        var rows = rowsOf(cbx.parentNode.getAttribute('TableSysName'));
        for (var i = 0; i < rows.length; i++) rows[i].cells[1].getElementsByTagName('input')[0].checked = cbx.checked;
      }
      // 报表过滤页取所勾选的表中勾选的字段（推断）："表.字段,…"，有多行表时再加 "&表.字段,…"（EmployeeBatchXmlDoc.GetDataSourceByFilter 如此读取修改字段）
      function GetProjects() {
        var rows = rowsOf(null), ticked = {}, single = [], multi = [];
        for (var i = 0; i < rows.length; i++) {
          var table = rows[i].cells[0].getAttribute('TableSysName'), box = rows[i].cells[0].getElementsByTagName('input')[0];
          if (box) ticked[table] = box.checked;
          if (ticked[table] && rows[i].cells[1].getElementsByTagName('input')[0].checked)
            (rows[i].getAttribute('Type') == 'Multi' ? multi : single).push(table + '.' + rows[i].cells[2].getAttribute('FieldSysName'));
        }
        return single.join(',') + (multi.length > 0 ? '&' + multi.join(',') : '');
      }
    </script>
  </form>
</body>
</html>
