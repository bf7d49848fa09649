<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.SurveyGroupCheckerManager" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SurveyGroupCheckerManager</title>
  <script type="text/javascript">
    // 所点的列表行（行带 itemid，即行的键）选中，再点取消；f_chosen 在提交前把选中行的键以 sep 连接放进隐藏域，返回是否有选中行
    document.addEventListener("click", function (e) { var r = e.target.closest && e.target.closest("tr[itemid]"); if (r) r.classList.toggle("chosen"); });
    function f_chosen(id, sep) {
      var ids = [], rows = document.querySelectorAll("tr.chosen[itemid]");
      for (var i = 0; i < rows.length; i++) ids.push(rows[i].getAttribute("itemid"));
      document.getElementById(id).value = ids.join(sep || ",");
      return ids.length > 0;
    }
  </script>
  <style>tr.chosen { background: #fae9b0; }</style>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="UName" />
        <asp:BoundColumn DataField="PName" />
        <asp:BoundColumn DataField="ECode" />
        <asp:BoundColumn DataField="EName" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSelectItemIDs" runat="server" />
    <input type="hidden" id="hdCheckerIDs" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" Text="删除" OnClientClick="return f_chosen('hdSelectItemIDs');" />
    <asp:LinkButton id="lbAddChecker" runat="server" Text="增加评价人" OnClientClick="F7Open('employee', true, 'f_addCheckers', rangesCode); return false;" />
    <script type="text/javascript">
      // F7（职员，可多选，方案的权限范围）交回所选职员：其 ID 以逗号相隔放进 hdCheckerIDs，由“增加评价人”存为本组评价人
      var rangesCode = "<%= RangesCode %>";
      function f_addCheckers(ids) { document.getElementById("hdCheckerIDs").value = ids.join(","); __doPostBack("lbAddChecker", ""); }
    </script>
  </form>
</body>
</html>
