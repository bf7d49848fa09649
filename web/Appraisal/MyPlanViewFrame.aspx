<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.MyPlanViewFrame" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanViewFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <iframe src="<%= Url %>"></iframe>
  </form>
</body>
</html>
