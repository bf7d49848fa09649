<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SSOUserList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SSOUserList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="UserName" />
        <asp:BoundColumn DataField="Description" />
        <asp:TemplateColumn><ItemTemplate><a href="#" onclick="opener.document.getElementById('txtSSOUser').value = this.getAttribute('data-user'); window.close(); return false;" data-user="<%# Eval("UserName") %>">选择</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
