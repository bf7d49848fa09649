<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfCycAdvance" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfCycAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDDatePicker id="DataStart" runat="server" />
    <erp:KDDatePicker id="DataEnd" runat="server" />
    <erp:KDUpDown id="UpDownGap" runat="server" />
    <erp:KDDropDownList id="DropDownUnit" runat="server" />
    <erp:KDErpButton id="KDBtnCancel" runat="server" />
    <asp:Label id="lblStartDate" runat="server" />
    <asp:Label id="lblMin" runat="server" />
    <asp:Label id="lblHour" runat="server" />
    <asp:Label id="lblHou" runat="server" />
    <erp:KDUpDown id="KDUpDownFromHour" runat="server" />
    <erp:KDUpDown id="KDUpDownToMinute" runat="server" />
    <erp:KDUpDown id="KDUpDownLastHour" runat="server" />
    <erp:KDUpDown id="KDUpDownLastMinute" runat="server" />
    <erp:KDUpDown id="KDUpDownCount" runat="server" />
    <asp:Label id="lblEndTime" runat="server" />
    <asp:Label id="lblRepeatTask" runat="server" />
    <asp:Label id="lblUntil" runat="server" />
    <asp:Label id="lblLast" runat="server" />
    <asp:Label id="lblExecute" runat="server" />
    <asp:Label id="lblMin1" runat="server" />
    <asp:Label id="lblCount" runat="server" />
    <erp:KDErpButton id="KDBtnOk" runat="server" />
    <asp:Label id="lblEvery" runat="server" />
  </form>
</body>
</html>
