<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalResult_ObjectiveList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResult_ObjectiveList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="itemid" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="ObjectiveAppraisalHistoryForm.aspx?performerId=<%# Eval("PerformerId") %>&amp;periodId=<%= ddlPeriods.SelectedValue %>&amp;examtype=<%# (int)Eval("ExamineType") %>&amp;IsCheckLevelRight=false" target="_blank"><%# Eval("Performer.Name") %></a>
          <a href="AppraisalResult_Objective_PatchInput.aspx?ObjectiveProcInstsId=<%# Eval("Id") %>" target="_blank">补录</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="ddlPeriods" runat="server" />
  </form>
</body>
</html>
