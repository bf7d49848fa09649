<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.QuestionnaireCollect" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnaireCollect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="QuestionnaireName" />
        <asp:BoundColumn DataField="StartDate" />
        <asp:BoundColumn DataField="EndDate" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <input type="hidden" id="companycode" runat="server" />
    <input type="hidden" id="selectcompanyids" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; selectedids.value = id; } };</script>
    <a href="#" onclick="window.open('QuestionnaireFeedback.aspx?qiid=' + itemid)">反馈统计</a>
    <a href="#" onclick="window.open('QuestionnaireExport.aspx?qiid=' + itemid)">问卷项目统计</a>
    <a href="#" onclick="window.open('QuestionnaireGradeSet.aspx?qinstanceid=' + itemid)">分数等级设置</a>
    <a href="#" onclick="window.open('TrainQuestionnaireReplyEdit.aspx?qiid=' + itemid)">调查结果录入</a>
    <a href="#" onclick="window.open('QuestionnairePropery.aspx?qiid=' + itemid)">问卷属性</a>
  </form>
</body>
</html>
