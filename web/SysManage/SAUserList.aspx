<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SAUserList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SAUserList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlAccoutType" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Account" />
        <asp:BoundColumn DataField="Description" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:TemplateColumn><ItemTemplate>
          <a href="SystemAdminAccountModify.aspx?id=<%# Eval("ID") %>" target="_blank">修改</a>
          <a href="systemadminaccountdrop.aspx?DeleteItemsID=<%# Eval("ID") %>" target="_blank">删除</a>
          <a href="UserChangePassword.aspx?UserID=<%# Eval("ID") %>&amp;Type=SA" target="_blank">修改密码</a>
          <a href="SystemAdminAccountPay.aspx?UserID=<%# Eval("ID") %>" target="_blank">关联工资用户</a>
        </ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <a href="SystemAdminAccountCreate.aspx" target="_blank">新增</a>
  </form>
</body>
</html>
