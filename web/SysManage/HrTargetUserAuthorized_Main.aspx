<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.HrTargetUserAuthorized_Main" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetUserAuthorized_Main</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
