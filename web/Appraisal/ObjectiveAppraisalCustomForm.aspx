<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.ObjectiveAppraisalCustomForm" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveAppraisalCustomForm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Table id="tbInfo" runat="server" />
    <asp:Panel id="EditInfo" runat="server" />
    <erp:KDTabStrip id="KDTabStrip1" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <input type="hidden" id="hdPeriodSummaryData" runat="server" />
    <a href="AppraiseGuide.aspx?periodId=<%= AppraisePeriod == null ? "" : AppraisePeriod.Id.ToString() %>" target="_blank">评价指南</a>
    <a href="AppraiseSummarize.aspx?performerId=<%= AppraisePerformer == null ? "" : AppraisePerformer.ID.ToString() %>&amp;periodId=<%= AppraisePeriod == null ? "" : AppraisePeriod.Id.ToString() %>&amp;isFromObjectiveForm=true" target="_blank">绩效总结</a>
    <a href="FillFeedback.aspx" target="_blank">退回意见</a>
  </form>
</body>
</html>
