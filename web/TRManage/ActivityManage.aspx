<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.ActivityManage" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActivityManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="CompanyCode" runat="server" />
    <a href="TrainPlanList.aspx">培训规划管理</a>
    <a href="TrainActivityList.aspx">培训活动管理</a>
    <a href="TrainActivitySumarryList.aspx">培训活动总结管理</a>
    <a href="TrainActivityMsgList.aspx">培训信息发布管理</a>
    <a href="EmpTrainNoteList.aspx">培训记录</a>
    <a href="SuggestionList.aspx">培训建议管理</a>
    <a href="TrainClassReport.aspx?Type=TrainClassReport">培训课程报表</a>
    <a href="TrainActivityClassReport.aspx?Type=TrainActivityClassReport">培训活动总结报表</a>
    <a href="TrainChannelTeacherReport.aspx?Type=TrainChannelTeacherReport">培训渠道讲师报表</a>
    <a href="TrainNoteReport.aspx?Type=TrainningNoteReport">培训记录报表</a>
    <a href="TrainClassPlanAndCostReport.aspx?Type=TrainClassPlanAndCostReport">人均培训学时和费用报表</a>
  </form>
</body>
</html>
