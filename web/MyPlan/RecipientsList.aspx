<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.RecipientsList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecipientsList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdPerPeriodID" runat="server" />
    <input type="hidden" id="hdCurPeriodID" runat="server" />
    <input type="hidden" id="hdNextPeriodID" runat="server" />
    <input type="hidden" id="hdSelEmpID" runat="server" />
    <input type="hidden" id="hdemids" runat="server" />
    <asp:LinkButton id="lbInsertRecipients" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="EMail" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
