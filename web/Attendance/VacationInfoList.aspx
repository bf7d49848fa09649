<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.VacationInfoList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>VacationInfoList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="OrgUnitID" />
        <asp:BoundColumn DataField="EmplyeeName" />
        <asp:BoundColumn DataField="PositionID" />
        <asp:TemplateColumn><ItemTemplate><%# ShowVacationType(Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="BeginTime" />
        <asp:BoundColumn DataField="EndTime" />
        <asp:BoundColumn DataField="AttendanceStatus" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
