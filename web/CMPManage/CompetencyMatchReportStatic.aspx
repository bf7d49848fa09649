<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.CMPManage.CompetencyMatchReportStatic" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyMatchReportStatic</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
