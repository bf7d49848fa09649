<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDescriptionSkillsList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescriptionSkillsList</title>
  <script type="text/javascript">
    // 删除 (lbDrop): the ticked rows' keys, "," between them, in hdSelectedIds.
    function f_collect() {
      var ids = [], boxes = document.getElementsByName("cbxSkill");
      for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
      document.getElementById("hdSelectedIds").value = ids.join(",");
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemListSkills" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="cbxSkill" value="<%# Eval("ID") %>" /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdPositionDescID" runat="server" />
    <input type="hidden" id="hdCompanyID" runat="server" />
    <input type="hidden" id="AbleEdit" runat="server" />
    <asp:LinkButton id="lbDrop" Text="删除" OnClientClick="f_collect();" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
  </form>
</body>
</html>
