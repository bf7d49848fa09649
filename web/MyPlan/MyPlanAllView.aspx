<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MyPlanAllView" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanAllView</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
