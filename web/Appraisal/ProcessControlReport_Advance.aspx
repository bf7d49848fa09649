<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ProcessControlReport_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessControlReport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdradio" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <asp:TextBox id="txtGatherPeriodName" runat="server" />
    <input type="hidden" id="hdGatherPeriodId" runat="server" />
    <asp:TextBox id="txtSolution" runat="server" />
    <input type="hidden" id="hdSolutionId" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <asp:TextBox id="txtPerformer" runat="server" />
    <input type="hidden" id="hdperiodId" runat="server" />
    <input type="hidden" id="hdPerformerId" runat="server" />
    <asp:TextBox id="txtPerformerOrgUnit" runat="server" />
    <input type="hidden" id="hdPerformerOrgUnitId" runat="server" />
    <a href="PeriodQuery.aspx?Permission=<%= Request["advance"] %>&amp;type=" target="_blank">选择考核周期</a>
    <a href="HistoryPeriodSelect.aspx?Permission=<%= Request["advance"] %>&amp;examType=<%= Request["advance"] == "menuOrgUnit" ? "1" : "0" %>&amp;selectedUnitIds=<%= hdunitid.Value %>" target="_blank">选择历史考核周期</a>
    <a href="SolutionSelect.aspx?Permission=menu&amp;ExamType=<%= Request["advance"] == "menuOrgUnit" ? "1" : "0" %>&amp;selectedUnitIds=<%= hdunitid.Value %>" target="_blank">选择考核方案</a>
    <a href="PeriodEmpSelect.aspx?periodId=<%= hdperiodId.Value %>&amp;selectedUnitIds=<%= hdunitid.Value %>" target="_blank">选择考核对象</a>
  </form>
</body>
</html>
