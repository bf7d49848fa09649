<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.EmpCriticalIncident" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpCriticalIncident</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="kdg_table" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Type" />
        <asp:BoundColumn DataField="TimeGenerated" />
        <asp:BoundColumn DataField="Content" />
        <asp:BoundColumn DataField="Score" />
        <asp:BoundColumn DataField="OwnerName" />
        <asp:BoundColumn DataField="CreateDate" />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="FIsCheck" />
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="ddl_Emp" runat="server" AutoPostBack="true" />
    <input type="hidden" id="ip_startTime" runat="server" />
    <input type="hidden" id="ip_stopTime" runat="server" />
    <input type="hidden" id="selectedID" runat="server" />
    <input type="hidden" id="isOver" runat="server" />
  </form>
</body>
</html>
