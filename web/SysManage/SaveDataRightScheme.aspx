<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.SaveDataRightScheme" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SaveDataRightScheme</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
