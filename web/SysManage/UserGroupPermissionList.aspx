<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.UserGroupPermissionList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserGroupPermissionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# getPermission(Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <a href="PermissionTree.aspx?Type=1&amp;OwnerId=<%= Request["GroupID"] %>&amp;GroupClass=<%= GroupClass %>" target="_blank">授权</a>
  </form>
</body>
</html>
