<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityActorList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityActorList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="EmployeeName" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSelectItemIds" runat="server" />
    <input type="hidden" id="hdEmployeeIds" runat="server" />
    <input type="hidden" id="hdIsReSendMessage" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbAddEmployee" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
