<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.SearchPositionResult" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SearchPositionResult</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="Number" />
      </Columns>
    </kd:KDGrid>
    <asp:Literal id="ltwinload" runat="server" />
  </form>
</body>
</html>
