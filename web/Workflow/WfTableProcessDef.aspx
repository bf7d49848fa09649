<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfTableProcessDef" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfTableProcessDef</title>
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
    <script type="text/javascript">
      function f_delete() {
        var id = f_cell(1);
        if (!id) return;
        var d = frames["frmEdit"].document;
        d.getElementById("txtTableType").value = "ProcDef"; d.getElementById("txtItemId").value = id;
        d.forms[0].submit();
      }
    </script>
    <a href="#" onclick="window.open('WfQueryFilterProcessDef.aspx'); return false;">过滤</a>
    <a href="#" onclick="if (f_cell(1)) window.open('WfTableProcessInstanceFilter.aspx?WfTabProcDefID=' + f_cell(1) + '&WfTabProcHashCode=' + f_cell(8)); return false;">流程实例</a>
    <a href="#" onclick="if (f_cell(1)) location.href = 'WfTableProcessDef.aspx?Action=StartupProcess&procDefId=' + f_cell(1); return false;">启动</a>
    <a href="#" onclick="f_delete(); return false;">删除</a>
    <iframe name="frmEdit" src="WfTableEdit.aspx" style="display:none"></iframe>
  </form>
</body>
</html>
