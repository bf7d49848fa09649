<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.PositionFunctionList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionFunctionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# Eval("name") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate>
          <a href="PositionRangeView.aspx?Type=0&amp;PositionID=<%# m_positionID %>&amp;RightID=<%# Eval("ID") %>" target="_blank">范围</a>
          <a href="PositionFunctionDrop.aspx?PositionID=<%# m_positionID %>&amp;DeleteItemsID=<%# Eval("ID") %>" target="_blank">删除</a>
        </ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbAddMember" runat="server" />
    <input type="hidden" id="hdMemberList" runat="server" />
    <input type="hidden" id="hdRightID" runat="server" />
    <input type="hidden" id="hdShowEmpInputButton" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtEmName" runat="server" />
    <asp:DropDownList id="ddlPosition" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <a href="PermissionTree.aspx?Type=2&amp;OwnerId=<%= m_positionID %>&amp;userid=<%= Request["userid"] %>" target="_blank">授权</a>
  </form>
</body>
</html>
