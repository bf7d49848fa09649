<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.WebSalary.HrTargetAuthorizationSetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetAuthorizationSetting</title>
</head>
<frameset rows="40,*">
  <frame name="frmtoolbar" src="WebSalaryToolbar.aspx?framebasename=<%= FramebaseName %>" />
  <frameset cols="25%,*">
    <frame name="frmleft" src="HrTargetAuthorizationUserList.aspx" />
    <frame name="frmright" src="../Public/EmpWelcome.aspx" />
  </frameset>
</frameset>
<form id="Form1" runat="server"></form>
</html>
