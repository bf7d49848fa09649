<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.PopedomView" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PopedomView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <iframe name="frmleft" src="PopedomList.aspx"></iframe>
    <iframe name="frmright" src="PositionPermissionWelcome.aspx"></iframe>
  </form>
</body>
</html>
