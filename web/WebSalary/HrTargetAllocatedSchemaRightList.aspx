<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.HrTargetAllocatedSchemaRightList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetAllocatedSchemaRightList</title>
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
    <input type="hidden" id="txtAddedParameterSchemaIDs" runat="server" />
    <input type="hidden" id="blnAddedParameterFlag" runat="server" />
    <asp:LinkButton id="lbCiteSchema" runat="server" />
  </form>
</body>
</html>
