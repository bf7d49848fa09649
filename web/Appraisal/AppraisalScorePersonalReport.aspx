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
    <asp:Literal id="ltscript" runat="server" />
    <a href="AppraisalScorePersonalReport_Select.aspx" target="_blank">选择</a>
    <a href="AppraisalScorePersonalReport_Advance.aspx" target="_blank">过滤</a>
  </form>
</body>
</html>
