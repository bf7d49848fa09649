<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcSelectListFrame" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcSelectListFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <iframe name="frmTree" src="BusiTypeTree.aspx?FromType=ProcSelect&amp;ProcessModelType=<%= Request["ProcessModelType"] %>"></iframe>
    <iframe name="frmButton" src="WfProcSelectButton.aspx"></iframe>
  </form>
</body>
</html>
