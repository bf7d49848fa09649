<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalResult_HistoryQuestionary_Detail" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResult_HistoryQuestionary_Detail</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn><ItemTemplate><a href="AppraisalResult_HistoryQuestionary_View.aspx?employeeId=<%= Request["EmployeeId"] %>&amp;periodId=<%= Request["periodId"] %>&amp;appraiserType=<%= Request["surveytype"] %>&amp;questionariesId=<%# Eval("QuestionaryID") %>&amp;appraiserID=<%# Eval("CheckerID") %>&amp;checkMainID=<%# Eval("ID") %>" target="_blank">评价问卷</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
