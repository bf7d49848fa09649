<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.SelectDataTable" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SelectDataTable</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:DataGrid id="dgTable" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ID" />
        <asp:TemplateColumn><ItemTemplate><asp:CheckBox id="chkt" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Name" />
      </Columns>
    </asp:DataGrid>
    <asp:DataGrid id="dgField" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ID" />
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="Name" />
      </Columns>
    </asp:DataGrid>
    <asp:LinkButton id="lbtbcheck" runat="server" />
  </form>
</body>
</html>
