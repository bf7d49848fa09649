<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfTaskFrame" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfTaskFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <iframe name="frmTree" src="WfTaskTree.aspx?actType=<%= Request["actType"] %>"></iframe>
    <iframe name="frmList"></iframe>
  </form>
</body>
</html>
