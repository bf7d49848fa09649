<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcDefListFrame" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcDefListFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <iframe name="frmTree" src="BusiTypeTree.aspx?ProcessModelType=Wf"></iframe>
    <iframe name="frmright" src="WfTableProcessDef.aspx"></iframe>
  </form>
</body>
</html>
