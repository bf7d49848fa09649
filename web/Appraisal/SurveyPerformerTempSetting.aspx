<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SurveyPerformerTempSetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SurveyPerformerTempSetting</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
