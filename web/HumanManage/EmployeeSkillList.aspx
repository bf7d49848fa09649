<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeSkillList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeSkillList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript">
      // 选中的技能：点击行首序号（KDGrid 以 itemid 给出该行的 ID）
      var selectedid = "";
      document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) selectedid = a.getAttribute("itemid"); };
    </script>
    <a href="javascript:window.open('ModifyEmployeeSkill.aspx?selectedid=' + selectedid)">修改技能水平</a>

    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Level" />
        <asp:BoundColumn DataField="IsInherits" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
