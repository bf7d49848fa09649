<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.PositionRangeView" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionRangeView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn><ItemTemplate><a href="PositionRangeDrop.aspx?PositionID=<%# Request["PositionID"] %>&amp;RightID=<%# Request["RightID"] %>&amp;DeleteItemsID=<%# Eval("ID") %>" target="_blank">删除</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbAddMember" runat="server" />
    <input type="hidden" id="hdMemberList" runat="server" />
    <input type="hidden" id="hdRightID" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <a href="#" onclick="window.open('PermissionUnitTree.aspx?Type=<%= Request["Type"] %>&PositionID=<%= Request["PositionID"] %>&RightID=<%= Request["RightID"] %>'); return false;">添加范围</a>
  </form>
</body>
</html>
