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
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn HeaderText="评价对象"><ItemTemplate><a href="ObjectiveAppraisalHistoryForm.aspx?performerId=<%# Eval("PerformerId") %>&amp;periodId=<%= ddlPeriods.SelectedValue %>&amp;examtype=<%# (int)Eval("ExamineType") %>&amp;from=processctrl" target="_blank"><%# Eval("Performer.Name") %></a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="所任职位"><ItemTemplate><%# Eval("Performer.PrimaryPosition.Name") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="当期目标权重和"><ItemTemplate><%# Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Objective.GetObjectiveTotalWeightOfPerformer(new Guid(ddlPeriods.SelectedValue), (Guid)Eval("PerformerId")).ToString("0.##") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="已下达目标总数"><ItemTemplate><%# Eval("ObjectiveCollection.Count") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="考核状态"><ItemTemplate><%# (Guid)Eval("WfProcInstID") == Guid.Empty ? "未启动 <a href=\"#\" onclick=\"return f_start(this, '" + Eval("Period.Solution.ProcessID") + "', '" + Eval("Id") + "')\">启动</a>" : new string[] { "打回", "提交", "进行中", "已完成", "未完成", "未启动" }[(int)Eval("Status")] %>
          <%# IsReset ? "<a href=\"ProcessControl_Reset.aspx?EmpId=" + Eval("PerformerId") + "&amp;PeriodId=" + ddlPeriods.SelectedValue + "&amp;examType=" + (int)Eval("ExamineType") + "\" target=\"_blank\">重新启动</a>" : "" %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="ddlPeriods" runat="server" AutoPostBack="true" />
    <input type="hidden" id="itemid" runat="server" />
    <script type="text/javascript">
      // 没有工作流实例的目标流程由考核流程服务的流程启动接口启动，流程为方案的考核流程（推断）；评分消息由“重新启动”发出
      function f_start(a, processId, id) {
        var x = new XMLHttpRequest();
        x.open("POST", "AppraiseProcessService.asmx/CreateProcessInstance", false);
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.send("processId=" + processId + "&objectiveProcInstsId=" + id);
        if (x.status != 200) { alert(x.responseText); return false; }
        a.outerHTML = "已启动";
        return false;
      }
    </script>
  </form>
</body>
</html>
