<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalScorePersonalReport" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalScorePersonalReport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="../Public/ReportFilter.aspx?Type=AppraisalScorePersonalReport&amp;path=../Appraisal/AppraisalScorePersonalReport.aspx">过滤</a>
  </form>
</body>
</html>
