<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.SynchronizeAttendance" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SynchronizeAttendance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# ShowValue(Container.DataItem, "OrgUnitID") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# ShowValue(Container.DataItem, "EmplyeeName") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# ShowValue(Container.DataItem, "PositionID") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# ShowValue(Container.DataItem, "VocationTypeName") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# ShowDate(Container.DataItem, "BeginTime") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# ShowDate(Container.DataItem, "EndTime") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# FormatString(((System.Data.DataRowView)Container.DataItem).Row) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# ShowRemainTime(Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="BeginDate" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:TemplateColumn><ItemTemplate><input type="text" name='synTime_<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbSure" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
