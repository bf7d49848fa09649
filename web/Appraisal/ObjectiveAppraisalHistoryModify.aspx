<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.ObjectiveAppraisalHistoryModify" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveAppraisalHistoryModify</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Repeater id="dgItemList" runat="server" />
    <table id="remarkTable" runat="server"><tr><td></td></tr></table>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbnRefreshTable" runat="server" />
    <input type="hidden" id="hdSchemeID" runat="server" />
    <input type="hidden" id="hdObjectiveCount" runat="server" />
    <input type="hidden" id="hdActivityCount" runat="server" />
    <input type="hidden" id="hdIsLevelScore" runat="server" />
    <input type="hidden" id="hdIsModofied" runat="server" />
    <input type="hidden" id="hdIsHaveFormulaScore" runat="server" />
    <asp:TextBox id="txtSchemeName" runat="server" />
    <a href="ObjectiveRoleSchemeList.aspx?ExamType=<%= ExamType %>&amp;type=select" target="_blank">选择评估角色方案</a>
    <a href="ObjectiveEvaluate.aspx?schemeid=<%= hdSchemeID.Value %>" target="_blank">评估角色</a>
  </form>
</body>
</html>
