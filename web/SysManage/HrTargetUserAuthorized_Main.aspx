<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.HrTargetUserAuthorized_Main" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetUserAuthorized_Main</title>
</head>
<body>
  <form id="Form1" runat="server">
    <iframe name="frmleft" src="HrTargetUserAuthorizedLeftTree.aspx?EM_ID=<%= EM_ID %>&amp;EmployeeName=<%= Server.UrlEncode(EmployeeName) %>"></iframe>
    <iframe name="frmright" src="HrTargetWelcome.aspx?EmployeeName=<%= Server.UrlEncode(EmployeeName) %>"></iframe>
  </form>
</body>
</html>
