<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodGroupObjectiveList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodGroupObjectiveList</title>
  <script type="text/javascript">
    // 所点的列表行（行带 itemid，即行的键）选中，再点取消；f_chosen 在提交前把选中行的键以 sep 连接放进隐藏域，返回是否有选中行
    document.addEventListener("click", function (e) { var r = e.target.closest && e.target.closest("tr[itemid]"); if (r) r.classList.toggle("chosen"); });
    function f_chosen(id, sep) {
      var ids = [], rows = document.querySelectorAll("tr.chosen[itemid]");
      for (var i = 0; i < rows.length; i++) ids.push(rows[i].getAttribute("itemid"));
      document.getElementById(id).value = ids.join(sep || ",");
      return ids.length > 0;
    }
  </script>
  <style>tr.chosen { background: #fae9b0; }</style>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgKPI" runat="server" AutoGenerateColumns="false">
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
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSelectItemIds" runat="server" />
    <input type="hidden" id="hdKPICategoryAndSendTypeNew" runat="server" />
    <input type="hidden" id="hdFormulaId" runat="server" />
    <input type="hidden" id="hdPeriodKPIId" runat="server" />
    <input type="hidden" id="hdKPICategoryIds" runat="server" />
    <input type="hidden" id="hdEmployeeIds" runat="server" />
    <asp:LinkButton id="lbKPI" runat="server" />
    <asp:LinkButton id="lbInsertFormula" runat="server" />
    <asp:LinkButton id="lbDeleteFormula" runat="server" />
    <asp:LinkButton id="lbAddPerformer" runat="server" />
    <asp:LinkButton id="lbDeletePerformer" runat="server" Text="删除考核对象" OnClientClick="f_chosen('hdSelectItemIds');" />
    <asp:LinkButton id="lbAddKPICategory" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgPerformerUnit" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgPerformerEmp" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgKPICategoryList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Label id="lsErrorMsg" runat="server" />
    <asp:Label id="lblGroupName" runat="server" />
    <asp:Label id="lblPeriodText" runat="server" />
    <asp:Label id="lblObjectiveWeightCountText" runat="server" />
    <a href="PeriodKPICategoryList.aspx?periodId=<%= PeriodID %>&amp;groupid=<%= GroupID %>" target="_blank">指标类型</a>
    <a href="PeriodKPICategoryTree.aspx?periodId=<%= PeriodID %>&amp;groupid=<%= GroupID %>" target="_blank" rel="opener">引入绩效指标</a>
    <a href="../CMPManage/PeriodCompetencyRef.aspx?periodId=<%= PeriodID %>&amp;groupid=<%= GroupID %>" target="_blank">引入素质指标</a>
    <a href="PeriodKPIUpdate.aspx?periodId=<%= PeriodID %>&amp;groupid=<%= GroupID %>&amp;objectiveWeightType=<%= ObjectiveWeightType %>" target="_blank">设置权重</a>
    <a href="PeriodKPIUpdateEssentiality.aspx?periodId=<%= PeriodID %>&amp;groupid=<%= GroupID %>" target="_blank">设置重要性</a>
    <a href="PeriodKPIDrop.aspx?PeriodID=<%= PeriodID %>&amp;groupid=<%= GroupID %>" target="_blank" rel="opener">删除指标</a>
    <a href="CopyKPI.aspx?periodId=<%= PeriodID %>&amp;groupid=<%= GroupID %>&amp;examtype=<%= ExamType %>" target="_blank">复制绩效指标</a>
    <a href="PeriodGroupPerformerList.aspx?periodid=<%= PeriodID %>&amp;groupid=<%= GroupID %>&amp;examtype=<%= ExamType %>" target="_blank">设置考核对象</a>
    <a href="EditActualPeriod.aspx?id=<%= hdFormulaId.Value %>" target="_blank">公式业务期间</a>
    <a href="../FormulaManage/FormulaEditFrame.aspx?type=0&amp;id=<%= hdFormulaId.Value %>" target="_blank">目标公式</a>
  </form>
</body>
</html>
