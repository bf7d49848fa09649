<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyCategorySelect" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyCategorySelect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <iframe name="frmright" src="CompetencySelect.aspx?multi=<%= Request["multi"] %>&amp;type=root"></iframe>
  </form>
</body>
</html>
