<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfTableActiveInstance" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfTableActiveInstance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hrp:HRPrint id="myLedger" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script type="text/javascript">
      // 所选行（台账的行：首格为序号，其后依次为 FieldText 的各列）
      var selectedRow = null;
      document.onclick = function (e) { var r = e.target.closest("tr"); if (r && r.cells.length > 1 && r.parentNode.rows[0] != r) selectedRow = r; };
      function f_cell(i) { return selectedRow ? selectedRow.cells[i].innerText.trim() : ""; }
    </script>
    <script type="text/javascript">
      function f_open(url) { var id = f_cell(9); if (id) window.open(url.replace("{id}", id).replace("{proc}", f_cell(1))); }
      // 删除所选实例（WfTableEdit，ProcIns）
      function f_delete() {
        var id = f_cell(9);
        if (!id) return;
        var d = frames["frmEdit"].document;
        d.getElementById("txtTableType").value = "ProcIns"; d.getElementById("txtItemId").value = id;
        d.forms[0].submit();
      }
      // 催办：ClientGetData 取所选实例正在运行的活动（lccb），QuickWork 给其处理人发消息
      function f_urge() {
        var id = f_cell(9);
        if (!id) return;
        var x = new XMLHttpRequest();
        x.open("GET", "ClientGetData.aspx?source=lccb&ProcInsID=" + id, false);
        x.send();
        if (x.responseText != "0") window.open("QuickWork.aspx");
      }
    </script>
    <a href="#" onclick="f_open('WfProcInsWatch.aspx?sProcInsID={id}&sProcID={proc}'); return false;">监控</a>
    <a href="#" onclick="f_open('../FormManage/ShowProcessInsStatus.aspx?ProcessInsID={id}'); return false;">状态</a>
    <a href="#" onclick="f_open('WfProcInsParter.aspx?sProcInsID={id}'); return false;">参与人</a>
    <a href="#" onclick="f_open('WfProcInsControl.aspx?itemId={id}'); return false;">控制</a>
    <a href="#" onclick="f_urge(); return false;">催办</a>
    <a href="#" onclick="f_delete(); return false;">删除</a>
    <a href="#" onclick="window.open('BASE/workflow/WfQueryFilterActiveInstance.aspx'); return false;">过滤</a>
    <iframe name="frmEdit" src="WfTableEdit.aspx" style="display:none"></iframe>
  </form>
</body>
</html>
