<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.HireManage" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HireManage</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
