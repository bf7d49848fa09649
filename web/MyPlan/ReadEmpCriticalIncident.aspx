<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.ReadEmpCriticalIncident" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReadEmpCriticalIncident</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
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
        <asp:TemplateColumn><ItemTemplate><%# GetCheckStatus(Convert.ToInt32(Eval("FIsCheck"))) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:Label id="lb_name" runat="server" />
    <asp:Label id="lb_period" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="ip_startTime" runat="server" />
    <kdweb:DatePicker id="dpIp_startTime" for="ip_startTime" onchange="document.forms[0].submit()"></kdweb:DatePicker>
    <input type="hidden" id="ip_stopTime" runat="server" />
    <kdweb:DatePicker id="dpIp_stopTime" for="ip_stopTime" onchange="document.forms[0].submit()"></kdweb:DatePicker>
  </form>
</body>
</html>
