<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SortSolutionModify" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SortSolutionModify</title>
  <script type="text/javascript">
    // 所点的列表行（行带 itemid，即行的键）选中，再点取消；f_chosen 在提交前把选中行的键以 sep 连接放进隐藏域，返回是否有选中行
    document.addEventListener("click", function (e) { var r = e.target.closest && e.target.closest("tr[itemid]"); if (r) r.classList.toggle("chosen"); });
    // SortAttendSolutionList's 确定 hands the chosen solutions; SortPerformerList's the chosen objects and their periods (in the same order).
    function f_addSolutions(ids) { document.getElementById("hdSelectedIds").value = ids; __doPostBack("lbAddSolution", ""); }
    function f_addObjects(periodIds, objectIds) {
      document.getElementById("hdSelectedPeriodIds").value = periodIds; document.getElementById("hdSelectedObjectIds").value = objectIds;
      __doPostBack("lbAddSortObject", "");
    }
    // The sort objects are rows of the spread (KDSpread1, a row's FID and Name cells): a click marks one; 删除排序对象, 审核 and
    // 反审核 take the marked rows' FIDs and names, comma-separated, in the same order.
    document.addEventListener("click", function (e) { var r = e.target.closest && e.target.closest("#KDSpread1 tr"); if (r && r.querySelector("td[field=FID]")) r.classList.toggle("chosen"); });
    function f_chosenObjects() {
      var rows = [].slice.call(document.querySelectorAll("#KDSpread1 tr.chosen")), cell = function (r, f) { return r.querySelector("td[field=" + f + "]").textContent.trim(); };
      document.getElementById("hdSelectedObjectIds").value = rows.map(function (r) { return cell(r, "FID"); }).join(",");
      document.getElementById("hdSelectedObjectNames").value = rows.map(function (r) { return cell(r, "Name"); }).join(",");
      return rows.length > 0;
    }
    function f_chosen(id, sep) {
      var ids = [], rows = document.querySelectorAll("tr.chosen[itemid]");
      for (var i = 0; i < rows.length; i++) ids.push(rows[i].getAttribute("itemid"));
      document.getElementById(id).value = ids.join(sep || ",");
      return ids.length > 0;
    }
  </script>
  <style>tr.chosen { background: #fae9b0; }</style>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbAddSolution" runat="server" />
    <asp:LinkButton id="lbDelSolution" runat="server" Text="删除参加排序方案" OnClientClick="return f_chosen('hdSelectedIds');" />
    <asp:LinkButton id="lbAddSortObject" runat="server" />
    <asp:LinkButton id="lbDelSortObject" runat="server" Text="删除排序对象" OnClientClick="return f_chosenObjects();" />
    <asp:LinkButton id="lbDoAuditing" runat="server" Text="审核" OnClientClick="return f_chosenObjects();" />
    <asp:LinkButton id="lbDoUnAuditing" runat="server" Text="反审核" OnClientClick="return f_chosenObjects();" />
    <asp:DropDownList id="drSortType" runat="server">
      <asp:ListItem Value="0" />
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
    </asp:DropDownList>
    <asp:DropDownList id="drOrderBy" runat="server">
      <asp:ListItem Value="ASC" />
      <asp:ListItem Value="DESC" />
    </asp:DropDownList>
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <asp:TextBox id="txtSortName" runat="server" />
    <asp:TextBox id="txtExamTypeName" runat="server" />
    <input type="hidden" id="hdPeriodsId" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <input type="hidden" id="hdSelectedPeriodIds" runat="server" />
    <input type="hidden" id="hdSelectedObjectIds" runat="server" />
    <input type="hidden" id="hdSelectedObjectNames" runat="server" />
    <input type="hidden" id="hdOrderBy" runat="server" />
    <input type="hidden" id="tabIndex" runat="server" />
    <input type="hidden" id="hdSetCellIndexId" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <kd:KDSpread id="KDSpread1" runat="server" />
    <a href="SortAttendSolutionList.aspx?periodid=<%= hdPeriodsId.Value %>&amp;ExamType=<%= Request["ExamType"] %>" target="_blank" rel="opener">增加参加排序方案</a>
    <a href="SortPerformerList.aspx?sortid=<%= Request["id"] %>&amp;ExamType=<%= Request["ExamType"] %>" target="_blank" rel="opener">增加排序对象</a>
    <a href="SortSettingEdit.aspx?sortid=<%= Request["id"] %>" target="_blank">排序参数设置</a>
  </form>
</body>
</html>
