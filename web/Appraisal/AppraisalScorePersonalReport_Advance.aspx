<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.AppraisalScorePersonalReport_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalScorePersonalReport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdIsShowTotal" runat="server" />
  </form>
</body>
</html>
