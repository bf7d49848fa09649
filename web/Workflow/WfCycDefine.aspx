<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfCycDefine" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfCycDefine</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDDropDownList id="TimeUnit" runat="server" />
    <erp:KDUpDown id="KDUpDownDay" runat="server" />
    <erp:KDErpButton id="KDBtnSelectMonth" runat="server" OnClientClick="window.open('WfSelectMonth.aspx'); return false;" />
    <erp:KDTextBox id="KDTextStartTime" runat="server" />
    <erp:KDErpButton id="KDBtnOk" runat="server" />
    <erp:KDErpButton id="KDBtnCancel" runat="server" />
    <erp:KDDatePicker id="KDDateStart" runat="server" />
    <erp:KDUpDown id="KDUpdownExecuteDay" runat="server" />
    <erp:KDDropDownList id="KDDropListWeekNo" runat="server" />
    <erp:KDDropDownList id="KDDropListDayOfWeek" runat="server" />
    <erp:KDUpDown id="kdupdownWeek" runat="server" />
    <asp:Label id="lblWeek2" runat="server" />
    <asp:Label id="lblWeek3" runat="server" />
    <asp:Label id="lblWeek4" runat="server" />
    <asp:Label id="lblWeek5" runat="server" />
    <asp:Label id="lblWeek6" runat="server" />
    <asp:Label id="lblWeek7" runat="server" />
    <asp:Label id="lblWeek1" runat="server" />
    <asp:Label id="lblPlan" runat="server" />
    <asp:Label id="lblStartTime" runat="server" />
    <asp:Label id="lblAutoWork" runat="server" />
    <asp:Label id="lblHandWork" runat="server" />
    <asp:Label id="lblExeDay" runat="server" />
    <asp:Label id="lblExeWeek" runat="server" />
    <asp:Label id="lblDay" runat="server" />
    <asp:Label id="lblExecuteDay" runat="server" />
    <asp:Label id="lblExecuteDay1" runat="server" />
    <asp:Label id="lblExecuteDay2" runat="server" />
    <asp:Label id="lblExeCyc1" runat="server" />
    <asp:Label id="lblExeCyc2" runat="server" />
    <asp:Label id="lblDay1" runat="server" />
    <asp:Label id="lblWeek" runat="server" />
    <asp:Label id="lblUserType" runat="server" />
    <erp:KDButton id="KDBtnAdvance" runat="server" OnClientClick="window.open('WfCycAdvance.aspx'); return false;" />
  </form>
</body>
</html>
