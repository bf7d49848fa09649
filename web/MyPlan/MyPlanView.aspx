<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MyPlanView" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanView</title>
  <script type="text/javascript">
    // 当前没有员工需要填写计划: the page's toolbar (its buttons and links) is taken away, so nothing is left to run.
    function clear_toolbar() {
      var hide = function () { [].forEach.call(document.forms[0].getElementsByTagName("a"), function (a) { a.style.display = "none"; }); };
      if (document.readyState == "loading") document.addEventListener("DOMContentLoaded", hide); else hide();
    }
    function f_val(id) { return document.getElementById(id).value; }
  </script>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="hdPerPeriodID" runat="server" />
    <input type="hidden" id="hdCurPeriodID" runat="server" />
    <input type="hidden" id="hdNextPeriodID" runat="server" />
    <input type="hidden" id="hdCurDate" runat="server" />
    <kdweb:DatePicker id="dpCurDate" for="hdCurDate" onchange="__doPostBack('lbStart_date','')"></kdweb:DatePicker>
    <input type="hidden" id="hdFlag1" runat="server" />
    <input type="hidden" id="beginTime" runat="server" />
    <input type="hidden" id="endTime" runat="server" />
    <input type="hidden" id="hdDisplayStatus" runat="server" />
    <input type="hidden" id="hdFieldNameCache" runat="server" />
    <asp:TextBox id="tbPlanUp" runat="server" />
    <asp:Label id="lbTitleExecutorName" runat="server" />
    <asp:Label id="lbPeriod" runat="server" />
    <asp:Label id="lbPeriod1" runat="server" />
    <asp:Label id="lbExecutorName" runat="server" />
    <asp:Label id="lbSuperiorName" runat="server" />
    <asp:Label id="lbExecutorJobName" runat="server" />
    <asp:Label id="lbSuperiorJobName" runat="server" />
    <asp:Label id="lbMarkType" runat="server" />
    <asp:Label id="lbPlan" runat="server" />
    <asp:Label id="lbExecutor" runat="server" />
    <asp:Label id="lbSuperior" runat="server" />
    <asp:Label id="lbExecutorJob" runat="server" />
    <asp:Label id="lbSuperiorJob" runat="server" />
    <asp:Label id="lbPlanSelf" runat="server" />
    <asp:Label id="lbPlanUp" runat="server" />
    <asp:Label id="lbPlanComplete" runat="server" />
    <asp:Label id="lbMeanUp" runat="server" />
    <asp:Label id="lbMarkUp" runat="server" />
    <asp:Label id="lbMarkTypeSet" runat="server" />
    <asp:Label id="lbMarkTypeShow" runat="server" />
    <asp:Label id="lbMark" runat="server" />
    <asp:Label id="lbSelfSign" runat="server" />
    <asp:TextBox id="txtSelfSign" runat="server" />
    <asp:Label id="lbSelfSignDate" runat="server" />
    <asp:Label id="lbSeniorSign" runat="server" />
    <asp:TextBox id="txtSeniorSign" runat="server" />
    <asp:Label id="lbSeniorSignDate" runat="server" />
    <asp:Panel id="plMark" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <asp:LinkButton id="lbPreTime" runat="server" />
    <asp:LinkButton id="lbNextTime" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbEventRecord" runat="server" Text="事件记录" OnClientClick="window.open('EmpCriticalIncident.aspx?employeeID=' + f_val('drpEmp') + '&startDate=' + f_val('beginTime') + '&endDate=' + f_val('endTime')); return false;" />
    <asp:LinkButton id="lbStart_date" runat="server" />
    <asp:DropDownList id="drpEmp" runat="server" AutoPostBack="true" />
    <asp:DropDownList id="drpExmMode" runat="server" />
    <asp:Panel id="PanelYes" runat="server" />
    <asp:Panel id="PanelInfo" runat="server" />
    <input type="hidden" id="isOver" runat="server" />
    <input type="hidden" id="hdModifyXml" runat="server" />
    <asp:TextBox id="tbPlanComplete" runat="server" />
    <asp:TextBox id="tbMeanUp" runat="server" />
    <asp:TextBox id="tbMarkUp" runat="server" />
    <script type="text/javascript">(function () { <asp:Literal id="lt_script" runat="server" /> })();</script>
    <kd:KDSpread id="KDSpread1" runat="server" />
    <a href="javascript:window.open('MyPlan_MarkView.aspx?ExecutorID=' + f_val('drpEmp') + '&StartTime=' + f_val('beginTime'))">评分查看</a>
    <a href="javascript:window.open('SendEmailList.aspx?senderId=' + f_val('drpEmp') + '&beginTime=' + f_val('beginTime'))">发送</a>
    <a href="javascript:window.open('MyPlanProcessView.aspx?EmpId=' + f_val('drpEmp'))">过程管理报表</a>
  </form>
</body>
</html>
