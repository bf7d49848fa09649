<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanRedeployWithdraw" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanRedeployWithdraw</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ID" Visible="false" />
        <asp:BoundColumn DataField="StatusName" />
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="B_OrgUnitName" />
        <asp:BoundColumn DataField="B_PositionName" />
        <asp:BoundColumn DataField="B_JobName" />
        <asp:BoundColumn DataField="B_JobLevelName" />
        <asp:BoundColumn DataField="B_PositionProperty" />
        <asp:BoundColumn DataField="B_JobTitleName" />
        <asp:BoundColumn DataField="B_Salary" />
        <asp:BoundColumn DataField="RedployType" />
        <asp:BoundColumn DataField="A_OrgUnitName" />
        <asp:BoundColumn DataField="A_PositionName" />
        <asp:BoundColumn DataField="A_JobName" />
        <asp:BoundColumn DataField="A_JobLevelName" />
        <asp:BoundColumn DataField="A_PositionProperty" />
        <asp:BoundColumn DataField="A_JobTitleName" />
        <asp:BoundColumn DataField="A_Salary" />
        <asp:BoundColumn DataField="ApplicationDate" />
        <asp:BoundColumn DataField="RedployDate" />
        <asp:BoundColumn DataField="EnterCompanyDate" />
        <asp:BoundColumn DataField="EnterDeptDate" />
        <asp:BoundColumn DataField="Reason" />
      </Columns>
    </kd:KDGrid>
    <asp:TextBox id="txtReason" runat="server" TextMode="MultiLine" />
    <asp:DropDownList id="ddlJobLevel" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <asp:LinkButton id="lbSelect" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:Literal id="ltScript" runat="server" />
  </form>
</body>
</html>
