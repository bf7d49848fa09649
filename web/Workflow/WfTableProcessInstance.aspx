<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfTableProcessInstance" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfTableProcessInstance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hrp:HRPrint id="myLedger" runat="server" />
    <script type="text/javascript">
      // 所选行（台账的行：首格为序号，其后依次为 FieldText 的各列）
      var selectedRow = null;
      document.onclick = function (e) { var r = e.target.closest("tr"); if (r && r.cells.length > 1 && r.parentNode.rows[0] != r) selectedRow = r; };
      function f_cell(i) { return selectedRow ? selectedRow.cells[i].innerText.trim() : ""; }
    </script>
    <a href="#" onclick="window.open('WfQueryFilterProcessInstance.aspx'); return false;">过滤</a>
    <a href="#" onclick="if (f_cell(1)) window.open('WfProcInsWatch.aspx?sProcInsID=' + f_cell(1)); return false;">监控</a>
  </form>
</body>
</html>
