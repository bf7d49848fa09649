<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.FormManage.FormDisplay" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>FormDisplay</title>
  <script>
    // 选择下一环节（或其处理人）后以 命令名 + "commit" 回发；此处不选，按流程定义前进
    function f_showNextActivity(processId, processInstId, eventTarget) { __doPostBack(eventTarget + 'commit', ''); }
    function f_showNextActivityParticipant(processId, processInstId, eventTarget) { __doPostBack(eventTarget + 'commit', ''); }
    function f_showNextActivityByReStart(processId, processInstId, eventTarget) { __doPostBack(eventTarget + 'commit', ''); }
    function f_showNextActivityParticipantByReStart(processId, processInstId, eventTarget) { __doPostBack(eventTarget + 'commit', ''); }
    function setAtt_status2(name, enabled) { }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <hr:FormBuilder id="MyForm" runat="server" />
    <a href="AccessoryUpload.aspx?ProcessInstanceId=<%= Request["ProcessInstanceId"] %>&amp;ToBeCreatedID=<%= Request["ToBeCreatedID"] %>" target="_blank">附件</a>
    <a href="../Workflow/FormManage/FormPrint.aspx?ProcessInstanceId=<%= Request["ProcessInstanceId"] %>" target="_blank">审批记录</a>
  </form>
</body>
</html>
