<%@ Page Language="C#" %>
<%-- 流程表单的消息地址（FormDisplay 发起流程时写入，审批表单以 BillUrl 显示）：其查询由 FormManage/FormRander 处理，该页已有标记，
     一个页面只有一个标记文件，故带上原查询转到那里（FormRander 的框架以相对地址打开 FormDisplay，须在 FormManage/ 下打开；
     Web.config 的 urlMappings 在 Mono 下丢掉查询）。 --%>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WorkflowForm</title>
  <script type="text/javascript">location.href = "../FormManage/FormRander.aspx" + location.search;</script>
</head>
<body></body>
</html>
