<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.ReferenceObjectAttendance" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReferenceObjectAttendance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgAttendanceList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="PeriodNo" />
        <asp:BoundColumn DataField="FromDate" />
        <asp:BoundColumn DataField="ToDate" />
        <asp:TemplateColumn><ItemTemplate><%# GetStatus(Eval("Status")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgVocationList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="PeriodName" />
        <asp:BoundColumn DataField="BeginDate" />
        <asp:BoundColumn DataField="EndDate" />
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="ddlCategory" runat="server" AutoPostBack="true" />
    <asp:DropDownList id="ddlPeriod" runat="server" AutoPostBack="true" />
    <asp:Label id="lblSelectText" runat="server" />
    <asp:Panel id="PanelVocationList" runat="server" />
    <asp:Panel id="PanelAttendanceList" runat="server" />
    <erp:KDErpButton id="btn_confirm" runat="server" OnClientClick="confirmRef(); return false;" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
    <script>var ids = []; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id && ids.indexOf(id) < 0) ids.push(id); };
      function confirmRef() { var t = ddlCategory.value == 'vacation' ? 'Vocation' : 'Attendance'; opener['hd' + t + 'Type'].value = 'true'; opener['hd' + t + 'SelectIds'].value = ids.join(','); opener.__doPostBack('lbRefObject', ''); close(); }</script>
  </form>
</body>
</html>
