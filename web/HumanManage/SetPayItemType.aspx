<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.SetPayItemType" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SetPayItemType</title>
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
    function f_selectAll(checked) {
      var rows = document.getElementById("KDSpread1").rows;
      for (var i = 1; i < rows.length; i++) f_cell(rows[i], "FIsChecked").firstChild.checked = checked;
    }
    // 工资类别：SalaryItemSelect 交回所选类别，列出它的工资项目
    function f_setCls(id, name) {
      document.getElementById("hdClsId").value = id;
      document.getElementById("hdClsName").value = name;
      __doPostBack("lbFlush", "");
    }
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
    <asp:TextBox id="txtClsName" runat="server" />
    <a href="javascript:window.open('SalaryItemSelect.aspx')">选择工资类别</a>

    <input type="checkbox" id="chkSelectAll" runat="server" onclick="f_selectAll(this.checked)" />
    <input type="hidden" id="hdClsId" runat="server" />
    <input type="hidden" id="hdClsName" runat="server" />
    <asp:LinkButton id="lbFlush" runat="server" />
  </form>
</body>
</html>
