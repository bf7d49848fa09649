<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainPlanClassList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainPlanClassList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ClassName" />
        <asp:BoundColumn DataField="ClassType" />
        <asp:BoundColumn DataField="PlanHours" />
        <asp:BoundColumn DataField="AverageCost" />
        <asp:BoundColumn DataField="PlanStartDate" />
        <asp:BoundColumn DataField="PlanEndDate" />
        <asp:BoundColumn DataField="ExecuteStatus" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbnQuery" runat="server" />
    <asp:LinkButton id="lbnDelete" runat="server" />
    <input type="hidden" id="hdPlanId" runat="server" />
    <input type="hidden" id="hdClassId" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdPlanStatus" runat="server" />
  </form>
</body>
</html>
