<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ProcessControl_QuestionaryList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessControl_QuestionaryList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="ProcessControl_QIndividual_Frame.aspx?ItemID=<%# Eval("Id") %>&amp;ExamType=<%# (int)Eval("Period.Solution.ExamType") %>&amp;status=" target="_blank"><%# Eval("EmployeeName") %></a>
          <a href="ProcessControl_QSendAgain.aspx?EmpId=<%# Eval("EmployeeId") %>&amp;PeriodId=<%= ddlPeriods.SelectedValue %>&amp;ExamType=<%# (int)Eval("Period.Solution.ExamType") %>&amp;Id=<%# Eval("Id") %>" target="_blank">重新发送问卷</a></ItemTemplate></asp:TemplateColumn>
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
    <a href="ProcessControl_QMessage.aspx" target="_blank">发送消息</a>
  </form>
</body>
</html>
