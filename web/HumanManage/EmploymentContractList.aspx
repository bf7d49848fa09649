<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.HumanManage.EmploymentContractList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmploymentContractList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FEmpCode" />
        <asp:BoundColumn DataField="FEmpName" />
        <asp:BoundColumn DataField="FUnitName" />
        <asp:BoundColumn DataField="FPositionName" />
        <asp:BoundColumn DataField="FSerialNo" />
        <asp:BoundColumn DataField="FContractName" />
        <asp:BoundColumn DataField="FEndDate" />
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:Label id="lblBarName" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
  </form>
</body>
</html>
