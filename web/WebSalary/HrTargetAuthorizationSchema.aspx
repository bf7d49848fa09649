<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.WebSalary.HrTargetAuthorizationSchema" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetAuthorizationSchema</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="SchemaName" />
        <asp:BoundColumn DataField="Org_Unit" />
        <asp:BoundColumn DataField="InPositionType" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
