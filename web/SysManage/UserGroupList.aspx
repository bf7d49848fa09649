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
    <input type="hidden" id="hdPositionID" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="GroupClassString" />
        <asp:BoundColumn DataField="Description" />
        <asp:TemplateColumn><ItemTemplate><a href="UserGroupCopy.aspx?ItemID=<%# Eval("ID") %>">复制</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
