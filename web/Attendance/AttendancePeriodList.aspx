<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendancePeriodList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendancePeriodList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="PeriodNo" />
        <asp:BoundColumn DataField="FromDate" />
        <asp:BoundColumn DataField="ToDate" />
        <asp:TemplateColumn><ItemTemplate><%# GetStatus(Eval("Status")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="periodid" runat="server" />
    <input type="hidden" id="changetype" runat="server" />
    <asp:LinkButton id="LinkButton1" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
