<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.UserGroupList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserGroupList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lb_Filter" runat="server" />
    <a href="UserGroupCreate.aspx" target="_blank">新建</a>
    <a href="#" onclick="window.open('UserGroup_Position_Filter.aspx'); return false;">过滤</a>
    <input type="hidden" id="hdPositionID" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="GroupClassString" />
        <asp:BoundColumn DataField="Description" />
        <asp:TemplateColumn><ItemTemplate>
          <a href="UserGroupInfoModify.aspx?ItemID=<%# Eval("ID") %>" target="_blank">修改</a>
          <a href="UserGroupDelete.aspx?DeleteItemsID=<%# Eval("ID") %>" target="_blank">删除</a>
          <a href="UserGroupMemberList.aspx?ItemID=<%# Eval("ID") %>" target="frmright">成员</a>
          <a href="UserGroupPermissionList.aspx?GroupID=<%# Eval("ID") %>" target="frmright">权限</a>
          <a href="UserGroupCopy.aspx?ItemID=<%# Eval("ID") %>">复制</a>
        </ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
