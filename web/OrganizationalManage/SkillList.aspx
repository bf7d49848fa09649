<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.SkillList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SkillList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <a href="CreateSkillCategory.aspx?unitid=<%= UnitID %>">新建</a>
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><a href="ModifySkillCategory.aspx?skillid=<%# Eval("ID") %>">修改</a> <a href="DropSkillCategory.aspx?skillcategoryid=<%# Eval("ID") %>">删除</a> <a href="CreateSkill.aspx?skillcategoryid=<%# Eval("ID") %>">新建技能</a>
          <asp:Repeater runat="server" DataSource='<%# Eval("Skills") %>'><ItemTemplate><br /><%# Eval("Name") %> <a href="ModifySkill.aspx?selectedid=<%# Eval("ID") %>">修改</a> <a href="DropSkill.aspx?DeleteItemsID=<%# Eval("ID") %>">删除</a></ItemTemplate></asp:Repeater></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <script><asp:Literal id="ltwinload" runat="server" /></script>
  </form>
</body>
</html>
