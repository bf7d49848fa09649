<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.HrTargetWelcome" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetWelcome</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
