<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainExamStat" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainExamStat</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
