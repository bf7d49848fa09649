<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalReport_Search" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalReport_Search</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
