<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainQuestionnaireList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainQuestionnaireList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ActivityName" />
        <asp:BoundColumn DataField="ClassName" />
        <asp:BoundColumn DataField="QuestionnaireName" />
        <asp:BoundColumn DataField="SurveyResult" />
        <asp:BoundColumn DataField="TotalScore" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:BoundColumn DataField="CreateDate" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; selectedids.value = id; } };</script>
    <a href="../TrainingManage/TrainQuestionnaireSend.aspx" target="_blank">发送培训问卷</a>
    <a href="#" onclick="window.open('QuestionnaireFeedback.aspx?qiid=' + itemid + '&amp;activityName=' + encodeURIComponent(row.getAttribute('itemActivityName')) + '&amp;className=' + encodeURIComponent(row.getAttribute('itemClassName')))">反馈统计</a>
    <a href="#" onclick="window.open('QuestionnaireExport.aspx?qiid=' + itemid)">问卷项目统计</a>
    <a href="#" onclick="window.open('TrainTeacherEvaluteSumList.aspx?qninstanceid=' + itemid)">讲师评价</a>
  </form>
</body>
</html>
