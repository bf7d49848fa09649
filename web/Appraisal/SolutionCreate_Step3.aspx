<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionCreate_Step3" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionCreate_Step3</title>
</head>
<body>
  <form id="Form1" runat="server">

    <a href="SolutionCreate_Step2.aspx">上一步</a>
    <a href="SolutionCreate_Step4.aspx">下一步</a>
  </form>
</body>
</html>
