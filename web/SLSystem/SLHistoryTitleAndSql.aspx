<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLHistoryTitleAndSql" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLHistoryTitleAndSql</title>
</head>
<body>
  <form id="Form1" runat="server">
  </form>
</body>
</html>
