<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveAppraisalForm" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="uc1" TagName="AppraiseProcessFormControl" Src="~/Appraisal/AppraiseProcessFormControl.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveAppraisalForm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="msgid" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <uc1:AppraiseProcessFormControl id="appraiseProcessFormControl" runat="server" />
    <a href="ObjectiveAppraisalHelp.aspx?minScore=<%= _miniScore %>&amp;maxScore=<%= _maxScore %>" target="_blank">评分说明</a>
    <a href="AppraiseGuide.aspx?periodId=<%= _period == null ? "" : _period.Id.ToString() %>" target="_blank">评价指南</a>
    <a href="AppraiseSummarize.aspx?performerId=<%= _performerId %>&amp;periodId=<%= _period == null ? "" : _period.Id.ToString() %>&amp;isFromObjectiveForm=true" target="_blank">绩效总结</a>
    <a href="FillFeedback.aspx" target="_blank">退回意见</a>
    <a href="MyPlanViewFrame.aspx?empId=<%= _performerId %>&amp;pageFlag=&amp;isFirstViewMess=" target="_blank">我的计划</a>
  </form>
</body>
</html>
