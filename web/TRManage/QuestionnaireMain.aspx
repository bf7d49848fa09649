<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.TRManage.QuestionnaireMain" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnaireMain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="QuestionnaireList2.aspx">问卷管理</a>
    <a href="QuestionnaireCollect.aspx">问卷调查汇总管理</a>
    <a href="TrainQuestionaery.aspx">培训问卷汇总管理</a>
  </form>
</body>
</html>
