<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.VocationSet" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>VocationSet</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Table id="myTable" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" Text="保存" OnClientClick="hdSavePos.value = 'true';" />
    <a href="#" onclick="hdSavePos.value = 'false'; __doPostBack('lbSave', ''); return false;">确定</a>
    <asp:LinkButton id="lbCaculator" runat="server" />
    <input type="hidden" id="hdSavePos" runat="server" />
    <input type="hidden" id="hdCaculator" runat="server" />
    <input type="hidden" id="hdSelectAll" runat="server" />
    <input type="hidden" id="hdChangeInputString" runat="server" />
    <script>function saveChangeInput(input) { hdChangeInputString.value += (hdChangeInputString.value == '' ? '' : '$') + input.id + '~' + input.value; }</script>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script type="text/javascript">
      // 每个职员行（tr 带 itemid 即职员 ID）一个勾选框，计算器按"当前范围"计算时只改勾选的职员
      var rows = document.querySelectorAll("#myTable tr[itemid]");
      for (var i = 0; i < rows.length; i++) {
        var cb = document.createElement("input"); cb.type = "checkbox"; cb.name = "cbEmp"; cb.value = rows[i].getAttribute("itemid");
        rows[i].cells[0].insertBefore(cb, rows[i].cells[0].firstChild);
      }
      // 计算器交回"数值,假期类型ID,运算符,范围(all/selected),"：本页读"数值~假期类型ID~运算符~勾选的职员ID(逗号分隔)"，范围为全部时 hdSelectAll 为 true
      function f_caculator(value) {
        var v = value.split(","), ids = [], cbs = document.getElementsByName("cbEmp");
        for (var i = 0; i < cbs.length; i++) if (cbs[i].checked) ids.push(cbs[i].value);
        document.getElementById("hdCaculator").value = [v[0], v[1], v[2], ids.join(",")].join("~");
        document.getElementById("hdSelectAll").value = v[3] == "all" ? "true" : "false";
        __doPostBack("lbCaculator", "");
      }
      document.getElementById("hdCaculator").value = ""; // 已算过的计算方式不再随保存送回
    </script>
    <a href="Attendance/AttendanceCalculator.aspx?IsVocationCaculator=true" target="_blank">计算器</a>
  </form>
</body>
</html>
