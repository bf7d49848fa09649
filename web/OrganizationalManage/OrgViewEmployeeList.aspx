<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.OrganizationalManage.OrgViewEmployeeList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>OrgViewEmployeeList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="DoSearch" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="UnitName" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
