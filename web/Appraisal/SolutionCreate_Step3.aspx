<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionCreate_Step3" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionCreate_Step3</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
