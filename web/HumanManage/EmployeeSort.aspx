<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeSort" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeSort</title>
  <script type="text/javascript">
    // 点击一行选中它（行 ID 为"职员ID_借调类型_序号"），上移、下移调整它的位置，序号随之重排
    var selectedRow = null;
    function f_rowOnClick(id) {
      if (selectedRow) selectedRow.style.fontWeight = "";
      selectedRow = document.getElementById(id);
      selectedRow.style.fontWeight = "bold";
    }
    function f_move(up) {
      if (!selectedRow) return;
      var other = up ? selectedRow.previousElementSibling : selectedRow.nextElementSibling;
      if (!other || other.id == "00000000-0000-0000-0000-000000000000") return;
      selectedRow.parentNode.insertBefore(up ? selectedRow : other, up ? other : selectedRow);
      onTextChange(selectedRow.id);
    }
    // 序号框只读：按行的次序重排序号
    function onTextChange(id) {
      var rows = document.getElementById("empTable").rows;
      for (var i = 1; i < rows.length; i++) rows[i].getElementsByTagName("input")[0].value = i;
    }
    // 保存：按现在的次序，把各行 ID 以 ! 连接放入 sortValue
    function f_collect() {
      var rows = document.getElementById("empTable").rows, ids = [];
      for (var i = 1; i < rows.length; i++) ids.push(rows[i].id);
      document.getElementById("sortValue").value = ids.join("!");
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <a href="javascript:f_move(true)">上移</a>
    <a href="javascript:f_move(false)">下移</a>
    <asp:LinkButton id="lbsave" runat="server" Text="保存" OnClientClick="f_collect();" />
    <asp:Table id="empTable" runat="server" />
    <input type="hidden" id="sortValue" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
  </form>
</body>
</html>
