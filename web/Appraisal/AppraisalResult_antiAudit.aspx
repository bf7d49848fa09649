<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalResult_antiAudit" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResult_antiAudit</title>
</head>
<body>
  <form id="Form1" runat="server">
  </form>
</body>
</html>
