<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionList</title>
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
    <uc1:framebase id="MyBanner1" runat="server" />
    考核对象 <input type="text" id="txtPerformerKeyword" />
    <asp:LinkButton id="lbPerformerSearch" runat="server" Text="查找" OnClientClick="document.getElementById('performerSearchKeyword').value = document.getElementById('txtPerformerKeyword').value;" />
    <asp:LinkButton id="lbCloseSolution" runat="server" Text="关闭方案" OnClientClick="f_chosen('closeSolutions');" />
    <input type="hidden" id="performerSearchKeyword" runat="server" />
    <input type="hidden" id="closeSolutions" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="SolutionModify.aspx?id=<%# Eval("ID") %>&amp;ExamType=<%= Request["ExamType"] %>"><%# Eval("Name") %></a>
          <a href="SolutionDrop.aspx?DeleteItemsID=<%# Eval("ID") %>" target="_blank">删除</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdFilter" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="SolutionCreate.aspx?ExamType=<%= Request["ExamType"] %>" target="_blank">新增</a>
    <a href="SolutionSearch.aspx?Type=<%= Request["ExamType"] == "1" ? "" : "SolutionList" %>" target="_blank">过滤</a>
    <a href="SolutionMemberSearch.aspx?ExamType=<%= Request["ExamType"] %>" target="_blank">查找考核对象</a>
  </form>
</body>
</html>
