<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalResult_QuestionaryList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResult_QuestionaryList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# Eval("EmployeeName") %>
          <a href="AppraisalReport_Questionary.aspx?Id=<%# Eval("Id") %>&amp;EmployeeId=<%# Eval("EmployeeId") %>&amp;PeriodId=<%= ddlPeriods.SelectedValue %>&amp;ExamType=<%# (int)Eval("Period.Solution.ExamType") %>" target="_blank">360度反馈</a>
          <a href="AppraisalResultQuestionaryPatchInput.aspx?ItemID=<%# Eval("Id") %>" target="_blank">补录</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="itemid" runat="server" />
    <asp:DropDownList id="ddlPeriods" runat="server" />
  </form>
</body>
</html>
