<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalReport_HistoryQuestionary" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalReport_HistoryQuestionary</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgPerformerItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <erp:KDTabStrip id="KDTabStrip1" runat="server">
      <ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab />
    </erp:KDTabStrip>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="AppraisalResult_HistoryQuestionary_Detail.aspx?EmployeeId=<%= Request["EmployeeId"] %>&amp;periodId=<%= Request["PeriodId"] %>&amp;surveytype=5&amp;sequence=-1" target="frmTab">间接上级</a>
    <a href="AppraisalResult_HistoryQuestionary_Detail.aspx?EmployeeId=<%= Request["EmployeeId"] %>&amp;periodId=<%= Request["PeriodId"] %>&amp;surveytype=1&amp;sequence=-1" target="frmTab">直接上级</a>
    <a href="AppraisalResult_HistoryQuestionary_Detail.aspx?EmployeeId=<%= Request["EmployeeId"] %>&amp;periodId=<%= Request["PeriodId"] %>&amp;surveytype=7&amp;sequence=-1" target="frmTab">部门负责人</a>
    <a href="AppraisalResult_HistoryQuestionary_Detail.aspx?EmployeeId=<%= Request["EmployeeId"] %>&amp;periodId=<%= Request["PeriodId"] %>&amp;surveytype=2&amp;sequence=-1" target="frmTab">同级评价</a>
    <a href="AppraisalResult_HistoryQuestionary_Detail.aspx?EmployeeId=<%= Request["EmployeeId"] %>&amp;periodId=<%= Request["PeriodId"] %>&amp;surveytype=3&amp;sequence=-1" target="frmTab">直接下级</a>
    <a href="AppraisalResult_HistoryQuestionary_Detail.aspx?EmployeeId=<%= Request["EmployeeId"] %>&amp;periodId=<%= Request["PeriodId"] %>&amp;surveytype=6&amp;sequence=-1" target="frmTab">所有下级</a>
    <a href="AppraisalResult_HistoryQuestionary_Detail.aspx?EmployeeId=<%= Request["EmployeeId"] %>&amp;periodId=<%= Request["PeriodId"] %>&amp;surveytype=4&amp;sequence=-1" target="frmTab">指定人</a>
    <iframe name="frmTab"></iframe>
  </form>
</body>
</html>
