<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.AsscessoryDownload" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AsscessoryDownload</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
