<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLSalaryReportAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLSalaryReportAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtGradeVerName" runat="server" />
    <input type="hidden" id="unitcode" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="schemeid" runat="server" />
    <input type="hidden" id="jobid" runat="server" />
    <input type="hidden" id="GradeVerGUID" runat="server" />
  </form>
</body>
</html>
