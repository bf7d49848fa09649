<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanDimissionWithdraw" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanDimissionWithdraw</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ID" Visible="false" />
        <asp:BoundColumn DataField="StatusName" />
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="DeptName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="JobTitle" />
        <asp:BoundColumn DataField="EnterCompanyDate" />
        <asp:BoundColumn DataField="EnterDate" />
        <asp:BoundColumn DataField="DimissionType" />
        <asp:BoundColumn DataField="DimissionDate" />
        <asp:BoundColumn DataField="Reason" />
        <asp:BoundColumn DataField="ManageUnit" />
      </Columns>
    </kd:KDGrid>
    <asp:TextBox id="txtReason" runat="server" TextMode="MultiLine" />
    <input type="hidden" id="hdEmpList" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <asp:LinkButton id="lbSelect" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
