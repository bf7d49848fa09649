<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:DropDownList id="ddlObjectiveStatus" runat="server" />
    <asp:LinkButton id="lbCancel" runat="server" Text="取消下达" OnClientClick="f_selectObjectives(false);" />
    <asp:DropDownList id="ddlAppraisalPeriod" runat="server" />
    <asp:LinkButton id="lbPutIn" runat="server" Text="下达" OnClientClick="f_selectObjectives(false);" />
    <asp:LinkButton id="lbnAllPutIn" runat="server" Text="全部下达" OnClientClick="f_selectObjectives(true);" />
    <asp:LinkButton id="lbStart" runat="server" />
    <asp:LinkButton id="lbFresh" runat="server" />
    <input type="hidden" id="hdSelectedObjectiveID" runat="server" />
    <script type="text/javascript">
      // 下达、取消下达：勾选的目标 ID 以逗号分隔放入 hdSelectedObjectiveID；全部下达：列表的全部目标
      function f_selectObjectives(all) {
        document.getElementById('hdSelectedObjectiveID').value = [].filter.call(document.querySelectorAll('input[name=chkObjective]'), function (c) { return all || c.checked; })
          .map(function (c) { return c.value; }).join(',');
      }
    </script>
    <input type="hidden" id="currentEmployeeId" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="chkObjective" value="<%# Eval("ID") %>" /><asp:Image id="img" runat="server" /><asp:HyperLink id="hplLevel" runat="server" Text='<%# Eval("level") %>' Visible="false" />
          <a href="ObjectiveView.aspx?id=<%# Eval("ID") %>" target="_blank">查看</a>
          <a href="ObjectiveModify.aspx?id=<%# Eval("ID") %>" target="_blank">修改</a>
          <a href="ObjectiveDrop.aspx?DeleteItemsID=<%# Eval("ID") %>&amp;PerformerID=<%# Eval("PerformerID") %>&amp;PeriodID=<%# Eval("periodid") %>" target="_blank">删除</a>
          <a href="ObjectiveChildCreate.aspx?parentID=<%# Eval("ID") %>&amp;periodID=<%# Eval("periodid") %>&amp;performerID=<%# Eval("PerformerID") %>" target="_blank">分解</a>
          <a href="ObjectiveChildModify.aspx?id=<%# Eval("ID") %>" target="_blank">修改分解</a>
          <a href="ObjectiveChildView.aspx?id=<%# Eval("ID") %>" target="_blank">查看分解</a>
          <a href="ObjectiveCopy.aspx?ids=<%# Eval("ID") %>&amp;ExamType=<%# Eval("ExamType") %>" target="_blank">复制</a>
          <a href="objectivechanginglist.aspx?id=<%# Eval("ID") %>&amp;ExamType=<%# Eval("ExamType") %>&amp;employeeID=<%# Eval("PerformerID") %>&amp;periodid=<%# Eval("periodid") %>" target="_blank">变更记录</a>
          <a href="ObjectiveRelateView.aspx?objectiveid=<%# Eval("ID") %>&amp;examtype=<%# Eval("ExamType") %>" target="_blank">关联目标</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:Literal id="ltscript" runat="server" />
    <asp:DropDownList id="ddlPerformers" runat="server" />
    <asp:Literal id="ltNotSendDown" runat="server" />
    <asp:CheckBox id="chkNotShowHistory" runat="server" />
    <input type="hidden" id="hdOrgUnitID" runat="server" />
    <asp:TextBox id="OrgUnitID" runat="server" />
    <asp:LinkButton id="lbChangeUnit" runat="server" />
    <asp:Label id="SelectText" runat="server" />
    <asp:Label id="lblPerformers" runat="server" />
    <a href="ObjectiveCreate.aspx?ExamType=<%= (int)ExamType %>&amp;employeeID=<%= IsCurrentPerformer ? currentEmployeeId.Value : ddlPerformers.SelectedValue %>&amp;PeriodID=<%= ddlAppraisalPeriod.SelectedValue %>" target="_blank">新增</a>
    <a href="ObjectiveSubmit.aspx?PeriodID=<%= ddlAppraisalPeriod.SelectedValue %>" target="_blank">提交</a>
    <a href="SearchNotSendDown.aspx?examType=<%= (int)ExamType %>" target="_blank">未下达目标</a>
  </form>
</body>
</html>
