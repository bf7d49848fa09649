<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.UserGroupMemberList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserGroupMemberList</title>
  <script type="text/javascript">
    // 添加成员: PositionTree's 确定 hands the post, which joins the group at once (hdMemberList, lbAddMember).
    function f_setPosition(id, name) { document.getElementById("hdMemberList").value = id; __doPostBack("lbAddMember", ""); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><a href="UserGroupMemberDrop.aspx?GroupID=<%# Request["ItemID"] %>&amp;DeleteItemsID=<%# Eval("ID") %>" target="_blank">删除</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <a href="../OrganizationalManage/PositionTree.aspx" onclick="window.open(this.href); return false;">添加成员</a>
    <asp:LinkButton id="lbAddMember" runat="server" />
    <input type="hidden" id="hdMemberList" runat="server" />
    <input type="hidden" id="hdTitle" runat="server" />
    <input type="hidden" id="hdAdvanceMsg" runat="server" />
    <script type="text/javascript">
      // 代码写入的答复：未能加入的职位（标题与详细）
      function f_showMsg() { alert(document.getElementById("hdTitle").value + "\n" + document.getElementById("hdAdvanceMsg").value); }
    </script>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
