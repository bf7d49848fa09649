<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodGroupPerformerList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodGroupPerformerList</title>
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
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgPerformerUnit" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgPerformerEmp" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSelectItemIds" runat="server" />
    <asp:LinkButton id="lbAddPerformer" runat="server" Text="添加" OnClientClick="return f_chosen('hdSelectItemIds');" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
