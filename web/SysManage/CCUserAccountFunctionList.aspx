<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.CCUserAccountFunctionList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CCUserAccountFunctionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="name" />
        <asp:TemplateColumn><ItemTemplate><a href="PositionRangeView.aspx?Type=3&amp;PositionID=<%# Request["SelectedID"] %>&amp;RightID=<%# Eval("ID") %>">范围</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:Label id="lblCCUserAccount" runat="server" />
    <asp:Label id="lblCCUserName" runat="server" />
    <a href="PermissionTree.aspx?Type=3&amp;OwnerId=<%= Request["SelectedID"] %>" target="_blank">授权</a>
  </form>
</body>
</html>
