<%@ Page Language="C#" Inherits="HSWebUI.ATSManage.WfATSDisuse" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfATSDisuse</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgDisuseHoliday" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FSheetNo" />
        <asp:BoundColumn DataField="EmpCode" />
        <asp:BoundColumn DataField="EmpName" />
        <asp:BoundColumn DataField="FullUnit" />
        <asp:BoundColumn DataField="FJob" />
        <asp:BoundColumn DataField="HolidayType" />
        <asp:BoundColumn DataField="FIsFullDay" />
        <asp:BoundColumn DataField="StartTime" />
        <asp:BoundColumn DataField="EndTime" />
        <asp:BoundColumn DataField="Status" />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgDisuseTrip" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FSheetNo" />
        <asp:BoundColumn DataField="EmpCode" />
        <asp:BoundColumn DataField="EmpName" />
        <asp:BoundColumn DataField="FullUnit" />
        <asp:BoundColumn DataField="FJob" />
        <asp:BoundColumn DataField="StartAddress" />
        <asp:BoundColumn DataField="EndAddress" />
        <asp:BoundColumn DataField="FIsFullDay" />
        <asp:BoundColumn DataField="StartTime" />
        <asp:BoundColumn DataField="EndTime" />
        <asp:BoundColumn DataField="Status" />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgDisuseOT" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FSheetNo" />
        <asp:BoundColumn DataField="EmpCode" />
        <asp:BoundColumn DataField="EmpName" />
        <asp:BoundColumn DataField="FullUnit" />
        <asp:BoundColumn DataField="FJob" />
        <asp:BoundColumn DataField="FType" />
        <asp:BoundColumn DataField="StartTime" />
        <asp:BoundColumn DataField="EndTime" />
        <asp:BoundColumn DataField="Status" />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgEmpEditAttend" runat="server" />
  </form>
</body>
</html>
