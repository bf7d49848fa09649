<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.QuestionLevelList" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionLevelList</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
