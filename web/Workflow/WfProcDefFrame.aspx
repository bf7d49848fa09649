<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcDefFrame" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcDefFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDToolBar id="KDtbrMenu" runat="server" />
    <iframe name="frmToolBar" src="WfProcDefToolBar.aspx"></iframe>
    <iframe name="frmCanvas" src="WfProcDefCanvas.aspx?action=<%= strAction %>&amp;sID=<%= strID %>"></iframe>
    <iframe name="frmSave" src="WfProcDefSave.aspx" style="display:none"></iframe>
  </form>
</body>
</html>
