<%@ Page Language="C#" Inherits="Kingdee.Erp.Base.Workflow.workflow.WFProxy_DefProcessList" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WFProxy_DefProcessList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <iframe name="tree" src="WFProxy_ProcessTree.aspx"></iframe>
    <iframe name="content"></iframe>
  </form>
</body>
</html>
