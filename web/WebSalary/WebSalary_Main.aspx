<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.WebSalary.WebSalary_Main" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WebSalary_Main</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
