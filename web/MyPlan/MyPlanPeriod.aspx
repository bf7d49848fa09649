<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MyPlanPeriod" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanPeriod</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FCode" />
        <asp:BoundColumn DataField="FPlanName" />
        <asp:BoundColumn DataField="FStartTime" />
        <asp:BoundColumn DataField="FEndTime" />
        <asp:BoundColumn DataField="FWeekPlanInterval" />
        <asp:BoundColumn DataField="FSequence" />
        <asp:BoundColumn DataField="FState" />
        <asp:BoundColumn DataField="FIsWritePlan" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="CompanyCodes" runat="server" />
  </form>
</body>
</html>
