<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.WebSalary.HrTargetInfo" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="txtUnCitedParameterSchemaIDs" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="SchemaName" />
        <asp:BoundColumn DataField="Org_Unit" />
        <asp:BoundColumn DataField="InPositionType" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbUnCiteSchema" runat="server" />
    <a href="HrTargetAddSchema.aspx?Category_ID=<%= Category_ID %>" target="_blank">增加方案</a>
  </form>
</body>
</html>
