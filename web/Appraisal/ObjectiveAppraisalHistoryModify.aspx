<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.ObjectiveAppraisalHistoryModify" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveAppraisalHistoryModify</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Repeater id="dgItemList" runat="server">
      <HeaderTemplate>
        <table id="pointTable" border="1">
        <tr runat="server"><td>编码</td><td>目标</td><td>权重(%)</td></tr>
      </HeaderTemplate>
      <ItemTemplate>
        <tr runat="server"><td><%# DataBinder.Eval(Container.DataItem, "Code") %></td><td><%# DataBinder.Eval(Container.DataItem, "Content") %></td><td><%# GetWeightString(Container.DataItem) %></td></tr>
      </ItemTemplate>
      <FooterTemplate>
        <tr runat="server"><td colspan="3">合计</td></tr>
        <tr runat="server"><td colspan="3">总分</td><td></td></tr>
        </table>
      </FooterTemplate>
    </asp:Repeater>
    <table id="remarkTable" runat="server"><tr><td></td></tr></table>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbnRefreshTable" runat="server" />
    <input type="hidden" id="hdSchemeID" runat="server" />
    <input type="hidden" id="hdObjectiveCount" runat="server" />
    <input type="hidden" id="hdActivityCount" runat="server" />
    <input type="hidden" id="hdIsLevelScore" runat="server" />
    <input type="hidden" id="hdIsModofied" runat="server" />
    <input type="hidden" id="hdIsHaveFormulaScore" runat="server" />
    <asp:TextBox id="txtSchemeName" runat="server" />
    <a href="ObjectiveRoleSchemeList.aspx?ExamType=<%= ExamType %>&amp;type=select" target="_blank">选择评估角色方案</a>
    <a href="ObjectiveEvaluate.aspx?schemeid=<%= hdSchemeID.Value %>" target="_blank">评估角色</a>
    <input type="button" value="保存" onclick="f_save(true)" />
    <script type="text/javascript">
      // 级次下拉框的值为“等级ID|分值”（推断，同评分控件）。点数框 point_{节点序号}_{目标序号}（节点 = 评估角色，列；目标 = 行）。节点合计 = Σ 分数（按权重时 × 目标权重），
      // 总分 = Σ 节点合计 × 节点权重 ÷ (最高分 − 最低分) × 总分分制，同代码的 ComputeSum / ComputePointSum。
      var minScore = <%= ObjectiveMinScore.ToString(System.Globalization.CultureInfo.InvariantCulture) %>;
      var maxScore = <%= ObjectiveMaxScore.ToString(System.Globalization.CultureInfo.InvariantCulture) %>;
      var sumSystem = <%= SumSystem.ToString(System.Globalization.CultureInfo.InvariantCulture) %>;
      var byWeight = <%= ObjectiveWeightType == Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ObjectiveWeightEnum.MaxScore ? "false" : "true" %>;
      var oldPoint = "";

      // 点数框：行 j（目标）列 i（节点）；其客户端 id 为 …point_i_j（后面或另带序号）
      function f_point(i, j) {
        var re = new RegExp("(^|[_$])point_" + i + "_" + j + "(_\\d+)?$");
        var all = document.querySelectorAll("#pointTable input, #pointTable select, #pointTable span");
        for (var k = 0; k < all.length; k++) {
          if (re.test(all[k].name || all[k].id)) return all[k];
        }
        return null;
      }
      function f_pointValue(box) {
        if (box == null) return 0;
        if (box.tagName == "SELECT") return parseFloat(box.value.split("|")[1]) || 0;
        var v = parseFloat(box.tagName == "INPUT" ? box.value : box.innerText);
        return isNaN(v) ? 0 : v;
      }
      function f_recount() {
        var table = document.getElementById("pointTable");
        var objCount = parseInt(document.getElementById("hdObjectiveCount").value, 10) || 0;
        var actCount = parseInt(document.getElementById("hdActivityCount").value, 10) || 0;
        var head = table.rows[0], sumRow = table.rows[objCount + 1], totalRow = table.rows[objCount + 2];
        var total = 0;
        for (var i = 0; i < actCount; i++) {
          var m = /\(([-\d.]+)%\)/.exec(head.cells[3 + i].innerText || head.cells[3 + i].textContent);
          var actWeight = m ? parseFloat(m[1]) / 100 : 0;
          var sum = 0;
          for (var j = 0; j < objCount; j++) {
            var w = parseFloat(table.rows[j + 1].cells[2].innerText || table.rows[j + 1].cells[2].textContent) / 100;
            sum += f_pointValue(f_point(i, j)) * (byWeight ? (isNaN(w) ? 0 : w) : 1);
          }
          sumRow.cells[1 + i].innerHTML = sum == 0 ? "&nbsp;" : sum.toFixed(2);
          total += parseFloat(sum.toFixed(2)) * actWeight;
        }
        total = maxScore - minScore <= 0 ? 0 : total / (maxScore - minScore) * sumSystem;
        totalRow.cells[1].innerHTML = total.toFixed(2);
        return total;
      }
      function point_onfocus(box) {
        oldPoint = box.value;
        return true;
      }
      // 改了点数：不是数字时还原，否则重算节点合计与总分
      function point_onchange(box) {
        if (box.tagName == "INPUT") {
          if (box.value == "") box.value = "0.00";
          if (isNaN(parseFloat(box.value)) || !isFinite(box.value)) {
            alert("请输入数字！");
            box.value = oldPoint;
            return false;
          }
        }
        f_recount();
        return true;
      }
      // 保存各节点的评语与点数（ClientGetData?source=saveObjectiveScoreRemark：评语^…|节点点数,…!…|周期|对象|是否级次|总分）
      function f_save(showMsg) {
        var objCount = parseInt(document.getElementById("hdObjectiveCount").value, 10) || 0;
        var actCount = parseInt(document.getElementById("hdActivityCount").value, 10) || 0;
        var isLevel = document.getElementById("hdIsLevelScore").value;
        var comments = [], rows = [];
        for (var i = 0; i < actCount; i++) {
          var remark = document.getElementById("remark_" + i);
          comments.push(encodeURIComponent(remark ? remark.value : ""));
          var scores = [];
          for (var j = 0; j < objCount; j++) {
            var box = f_point(i, j);
            var v = box == null ? "" : (box.tagName == "SELECT" || box.tagName == "INPUT" ? box.value : (box.innerText || box.textContent));
            scores.push(box != null && box.tagName == "SELECT" ? (v.split("|")[0] || (isLevel == "true" ? "" : "0")) : (v == "" ? "0" : v));
          }
          rows.push(scores.join(","));
        }
        var text = comments.join("^") + "|" + rows.join("!") + "|<%= new Guid(Request["periodId"]) %>|<%= new Guid(Request["performerId"]) %>|" + isLevel + "|" + f_recount().toFixed(2);
        var x = new XMLHttpRequest();
        x.open("POST", "ClientGetData.aspx?source=saveObjectiveScoreRemark", true);
        x.setRequestHeader("Content-Type", "text/xml");
        x.onload = function () {
          if (x.responseText != "true") alert(x.responseText);
          else if (showMsg) alert("保存成功！");
        };
        x.send("<root>" + text.replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/>/g, "&gt;") + "</root>");
        return true;
      }
    </script>
  </form>
</body>
</html>
