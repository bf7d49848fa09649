<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ProcessControl_ObjectiveList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessControl_ObjectiveList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="ObjectiveAppraisalHistoryForm.aspx?performerId=<%# Eval("PerformerId") %>&amp;periodId=<%= ddlPeriods.SelectedValue %>&amp;examtype=<%# (int)Eval("ExamineType") %>" target="_blank"><%# Eval("Performer.Name") %></a>
          <%# IsReset ? "<a href=\"ProcessControl_Reset.aspx?EmpId=" + Eval("PerformerId") + "&amp;PeriodId=" + ddlPeriods.SelectedValue + "&amp;examType=" + (int)Eval("ExamineType") + "\" target=\"_blank\">重新启动</a>" : "" %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="ddlPeriods" runat="server" />
    <input type="hidden" id="itemid" runat="server" />
  </form>
</body>
</html>
