<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SortSolutionList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SortSolutionList</title>
  <script type="text/javascript">
    // 删除后: the message that the page keeps in hdErrorMsg.
    function f_showError() { alert(document.getElementById("hdErrorMsg").value); }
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
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="SortSolutionModify.aspx?id=<%# Eval("FID") %>&amp;ExamType=<%= Request["ExamType"] %>" target="_blank"><%# Eval("FSortName") %></a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdErrorMsg" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <input type="hidden" id="hdFilter" runat="server" />
    <asp:LinkButton id="lbDrop" runat="server" Text="删除" OnClientClick="f_chosen('hdSelectedIds');" />
    <asp:LinkButton id="lbnQuery" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="SortSolutionCreate.aspx?ExamType=<%= Request["ExamType"] %>" target="_blank">新增</a>
    <a href="SortSolutionSearch.aspx" target="_blank">过滤</a>
  </form>
</body>
</html>
