<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.BatchAppraise" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BatchAppraise</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="inputtype" runat="server" />
    <input type="hidden" id="minscore" runat="server" />
    <input type="hidden" id="maxscore" runat="server" />
    <input type="hidden" id="objectiveweighttype" runat="server" />
    <input type="hidden" id="groupid" runat="server" />
    <input type="hidden" id="hdallowpoint" runat="server" />
    <input type="hidden" id="empId" runat="server" />
    <input type="hidden" id="hdAppraiseLevelInputMode" runat="server" />
    <input type="hidden" id="hdIsDeal" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <iframe name="frmBatch" src="BatchAppraiseIFrame.aspx?periodid=<%= Request["PeriodId"] %>&amp;nodedefineid=<%= definedId %>&amp;allowremark=<%= IsAllowRemark %>&amp;Issetlevelman=<%= IsSetLevelMan %>&amp;examType=<%= period == null ? "" : ((int)period.Solution.ExamType).ToString() %>&amp;msgid=<%= Request["msgid"] %>&amp;ReadOnly=<%= hdIsDeal.Value %>"></iframe>
    <a href="TotalScoreList.aspx?periodid=<%= period == null ? "" : period.Id.ToString() %>&amp;nodedefineid=<%= definedId %>&amp;actorid=<%= Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.ID %>&amp;msgid=<%= Request["msgid"] %>&amp;ExamType=<%= period == null ? "" : ((int)period.Solution.ExamType).ToString() %>" target="_blank">总分排序</a>
    <a href="BatchAppraisalHelp.aspx?ExamType=<%= period == null ? "" : ((int)period.Solution.ExamType).ToString() %>" target="_blank">评分说明</a>
    <a href="AppraiseGuide.aspx?periodId=<%= period == null ? "" : period.Id.ToString() %>" target="_blank">评价指南</a>
  </form>
</body>
</html>
