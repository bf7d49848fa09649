<%@ Control Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraiseProcessFormControl" %>
  <asp:Repeater id="dgItemList" runat="server">
    <HeaderTemplate>
      <table id="pointTable" border="1"><tr runat="server"><th>目标</th><th>权重</th></tr>
    </HeaderTemplate>
    <ItemTemplate>
      <tr runat="server"><td><%# Eval("Code") %> <%# Eval("Content") %></td><td><%# Eval("Weight") %></td></tr>
    </ItemTemplate>
    <FooterTemplate>
      <tr runat="server"><td>合计</td><td></td></tr>
      <tr runat="server"><td>总分</td><td></td></tr></table>
    </FooterTemplate>
  </asp:Repeater>
  <asp:Label id="labDepartment" runat="server" />
  <asp:Label id="labName" runat="server" />
  <table id="remarkTable" runat="server"><tr><td></td></tr></table>
  <textarea id="remarkControl" runat="server"></textarea>
  <asp:TextBox id="txtAppraiseLevel" runat="server" />
  <asp:DropDownList id="ddlAppLevelList" runat="server" />
  <input type="hidden" id="hdAppraiseLevel" runat="server" />
  <asp:Label id="labAppraiseLevel" runat="server" />
  <script type="text/javascript">
    // 总结/评语标题行的箭头：收起或展开其下的评语行
    function f_rowimgclick(img) { [].slice.call(img.closest('table').rows, 1).forEach(function (r) { r.style.display = r.style.display == 'none' ? '' : 'none'; }); return false; }
    // 分数框：进入时选中原分数；只接受数字与小数点
    function point_onfocus(box) { box.select(); return true; }
    function point_onkeypress(box) { var e = window.event, c = e ? (e.charCode || e.keyCode) : 0; return !c || /[0-9.]/.test(String.fromCharCode(c)); }
    // 改了分数（或等级“ID|分值”）后重算代码写出的各合计：目标行的单项得分 = Σ 分数 × 节点权重 ÷ 10；合计行各节点 = Σ 分数 × 目标权重 ÷ 100
    // （按分值时目标权重为 100），单项得分的合计 = Σ 单项得分 × 目标权重 ÷ 100；总分 = Σ 节点合计 × 节点权重 ÷ 10 ÷ (最高分 − 最低分) × 总分分制，
    // 同代码的 CalculateObjectiveSumScore、CalculateActivitySumScore 与 ComputePointSum。分数框离开时（页面的 point_onchange 检查之后）重算。
    function f_recountPoints() {
      var t = document.getElementById("pointTable");
      if (!t) return;
      var head = t.rows[0], acts = [], actSum = [], objTotal = null, hasObjColumn = head.cells[head.cells.length - 1].getAttribute("weight") == null;
      for (var c = 2; c < head.cells.length; c++) if (head.cells[c].getAttribute("weight") != null) { acts.push(c); actSum.push(null); }
      var byScore = <%= ObjectiveWeightType == Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ObjectiveWeightEnum.MaxScore ? "true" : "false" %>, last = 0;
      for (var r = 1; r < t.rows.length; r++) {
        var row = t.rows[r];
        if (!row.getAttribute("itemid")) continue;
        last = r;
        var w = byScore ? 100 : parseFloat(row.cells[1].textContent), rowSum = null;
        for (var k = 0; k < acts.length; k++) {
          var cell = row.cells[acts[k]];
          if (!cell) continue;
          var box = cell.querySelector("input,select"), v = box ? (box.tagName == "SELECT" ? (box.value.split("|")[1] || "") : box.value) : cell.textContent, p = parseFloat(v);
          if (isNaN(p)) continue;
          rowSum = (rowSum || 0) + p * parseFloat(head.cells[acts[k]].getAttribute("weight")) / 10;
          actSum[k] = (actSum[k] || 0) + p * (isNaN(w) ? 0 : w) / 100;
        }
        var span = hasObjColumn ? row.cells[row.cells.length - 1].querySelector("span") : null;
        if (span) span.textContent = rowSum == null ? "" : rowSum.toFixed(2);
        if (rowSum != null) objTotal = (objTotal || 0) + rowSum * (isNaN(w) ? 0 : w) / 100;
      }
      var sumRow = t.rows[last + 1], totalRow = t.rows[last + 2], total = 0;
      if (!sumRow || !totalRow) return;
      for (var k = 0; k < acts.length; k++) {
        if (sumRow.cells[acts[k]]) sumRow.cells[acts[k]].textContent = actSum[k] == null ? "" : actSum[k].toFixed(2);
        total += (actSum[k] || 0) * parseFloat(head.cells[acts[k]].getAttribute("weight")) / 10;
      }
      if (hasObjColumn && sumRow.cells[head.cells.length - 1]) sumRow.cells[head.cells.length - 1].textContent = objTotal == null ? "" : objTotal.toFixed(2);
      var range = <%= (MaxWeight - MinWeight).ToString(System.Globalization.CultureInfo.InvariantCulture) %>;
      totalRow.cells[1].textContent = (range <= 0 ? 0 : total / range * <%= SumSystem.ToString(System.Globalization.CultureInfo.InvariantCulture) %>).toFixed(2);
    }
    [].forEach.call(document.querySelectorAll("#pointTable input, #pointTable select"), function (box) { box.addEventListener("change", f_recountPoints); });
  </script>
