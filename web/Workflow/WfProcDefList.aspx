<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcDefList" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcDefList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script>
      function f_ChkShowAllChanged(checked) { location.search = location.search.replace(/&showAll=[^&]*/i, "") + "&showAll=" + (checked ? "yes" : "no"); }
    </script>
    <asp:CheckBox id="chkShowAll" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <script type="text/javascript">
      // 所选行（台账的行：首格为序号，其后依次为 FieldText 的各列）
      var selectedRow = null;
      document.onclick = function (e) { var r = e.target.closest("tr"); if (r && r.cells.length > 1 && r.parentNode.rows[0] != r) selectedRow = r; };
      function f_cell(i) { return selectedRow ? selectedRow.cells[i].innerText.trim() : ""; }
      var serviceId = "<%= Request["ServiceId"] %>";
      function f_open(url) { var id = f_cell(1); if (id) window.open(url.replace("{id}", id).replace("{name}", encodeURIComponent(f_cell(3)))); }
    </script>
    <a href="CreateProcessWizard_Step1.aspx?ServiceId=<%= Request["ServiceId"] %>" target="_blank">新建</a>
    <a href="WfProcDefFrame.aspx?action=new" target="_blank">设计新流程</a>
    <a href="ProcessServiceList2Dict.aspx?ServiceId=<%= Request["ServiceId"] %>" target="_blank">导入业务对象</a>
    <a href="#" onclick="f_open('WfProcDefFrame.aspx?action=edit&sID={id}'); return false;">修改</a>
    <a href="#" onclick="f_open('WfProcProp.aspx?EditMode=edit&processId={id}'); return false;">属性</a>
    <a href="#" onclick="f_open('ProcDelete.aspx?id={id}&name={name}'); return false;">删除</a>
    <a href="#" onclick="f_open('WfProcCopy.aspx?ProcessId={id}'); return false;">复制</a>
    <a href="#" onclick="f_open('ReleaseTip.aspx?processId={id}&processName={name}'); return false;">发布</a>
    <a href="#" onclick="f_open('../FormManage/CreateForm.aspx?ProcessId={id}'); return false;">上传表单</a>
    <a href="#" onclick="f_open('../FormManage/FormViewer.aspx?Mode=design&ProcessId={id}'); return false;">设计表单</a>
    <a href="#" onclick="f_open('../FormManage/CheckForm.aspx?processId={id}'); return false;">检查表单</a>
    <a href="#" onclick="f_open('CreateProcessOwner.aspx?processid={id}&serviceid=' + serviceId); return false;">拥有者</a>
    <a href="#" onclick="f_open('CreateProcessManager.aspx?processid={id}'); return false;">管理者</a>
    <a href="#" onclick="f_open('AddProcessOverReceiver.aspx?ProcessID={id}'); return false;">结束通知</a>
    <a href="#" onclick="f_open('ProcessOverMessageCopy.aspx?ProcessId={id}'); return false;">消息抄送</a>
    <a href="#" onclick="f_open('WfApproveOptionRight.aspx?processId={id}'); return false;">审批意见查看</a>
    <a href="#" onclick="f_open('WfExpressionEditFrame.aspx?processdefid={id}'); return false;">表达式</a>
    <a href="#" onclick="f_open('WfTableActiveInstance.aspx?processid={id}'); return false;">流程实例</a>
    <a href="#" onclick="f_open('../FormManage/FormRander.aspx?isStarter=true&ServiceID=' + serviceId + '&ProcessID={id}'); return false;">填写表单</a>
  </form>
</body>
</html>
