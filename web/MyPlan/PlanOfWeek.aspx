<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.PlanOfWeek" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PlanOfWeek</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="hdCurDate" runat="server" />
    <asp:TextBox id="tbPlanSelf" runat="server" />
    <asp:TextBox id="tbPlanUp" runat="server" />
    <asp:Label id="lbTitleExecutorName" runat="server" />
    <asp:Label id="lbPeriod" runat="server" />
    <asp:Label id="lbPeriod1" runat="server" />
    <asp:Label id="lbExecutorName" runat="server" />
    <asp:Label id="lbSuperiorName" runat="server" />
    <asp:Label id="lbExecutorJobName" runat="server" />
    <asp:Label id="lbSuperiorJobName" runat="server" />
    <asp:Label id="lbMarkType" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <asp:LinkButton id="lbPreTime" runat="server" Text="上一周" />
    <asp:LinkButton id="lbNextTime" runat="server" Text="下一周" />
    <asp:LinkButton id="lbSave" runat="server" Text="保存" />
    <asp:LinkButton id="lbEventRecord" runat="server" Text="事件记录" OnClientClick="window.open('EmpCriticalIncident.aspx?employeeID=' + document.getElementById('drpEmp').value); return false;" />
    <asp:LinkButton id="lbStart_date" runat="server" />
    <asp:DropDownList id="drpEmp" runat="server" AutoPostBack="true" />
    <asp:Panel id="PanelYes" runat="server" />
    <asp:Panel id="PanelInfo" runat="server" />
    <input type="hidden" id="isOver" runat="server" />
    <asp:TextBox id="tbPlanComplete" runat="server" />
    <asp:TextBox id="tbMeanUp" runat="server" />
    <asp:TextBox id="tbMarkUp" runat="server" />
    <a href="javascript:window.open('MarkView.aspx?ExecutorID=' + document.getElementById('drpEmp').value + '&SundayInWeek=' + document.getElementById('hdCurDate').value)">评分查看</a>
  </form>
</body>
</html>
