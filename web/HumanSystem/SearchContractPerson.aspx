<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SearchContractPerson" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SearchContractPerson</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="OrgName" />
        <asp:TemplateColumn><ItemTemplate><%# FormatDateTime(Eval("SignatureDate")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# FormatDateTime(Eval("TerminateDate")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:Label id="contractName" runat="server" />
  </form>
</body>
</html>
