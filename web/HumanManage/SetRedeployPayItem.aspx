<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.SetRedeployPayItem" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SetRedeployPayItem</title>
  <script type="text/javascript">
    // 选择列（FIsChecked）的格显示为复选框；确定时勾选行的 FItemID 以逗号分隔交给 hdItemIds
    function f_cell(row, field) { return row.querySelector("td[field='" + field + "']"); }
    window.onload = function () {
      var rows = document.getElementById("KDSpread1").rows;
      for (var i = 1; i < rows.length; i++) {
        var c = f_cell(rows[i], "FIsChecked");
        c.innerHTML = "<input type='checkbox'" + (c.innerText == "True" ? " checked" : "") + " />";
      }
    };
    function f_save() {
      var ids = [], rows = document.getElementById("KDSpread1").rows;
      for (var i = 1; i < rows.length; i++)
        if (f_cell(rows[i], "FIsChecked").firstChild.checked) ids.push(f_cell(rows[i], "FItemID").innerText);
      document.getElementById("hdItemIds").value = ids.join(",");
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <input type="hidden" id="hdItemIds" runat="server" />
    <asp:Button id="btnOK" runat="server" Text="确定" OnClientClick="f_save()" />
  </form>
</body>
</html>
