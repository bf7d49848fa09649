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
  </form>
</body>
</html>
