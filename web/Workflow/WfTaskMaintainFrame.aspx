<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfTaskMaintainFrame" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfTaskMaintainFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <iframe name="frmTree" src="WfTaskMaintainTree.aspx"></iframe>
    <iframe name="frmList"></iframe>
  </form>
</body>
</html>
