<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionProcessAddPosition" ValidateRequest="false" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionProcessAddPosition</title>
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
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn><ItemTemplate><%# ((Kingdee.ERP.HRMS.BusinessFacade.Appraisal.MyTriplet)Container.DataItem).Five %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# examtype == 0 ? GetPositionMemberListString((Kingdee.ERP.HRMS.BusinessFacade.Appraisal.MyTriplet)Container.DataItem) : GetUnitManagerName((Kingdee.ERP.HRMS.BusinessFacade.Appraisal.MyTriplet)Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetTypeString((int)((Kingdee.ERP.HRMS.BusinessFacade.Appraisal.MyTriplet)Container.DataItem).Four) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSelectItemIds" runat="server" />
    <asp:LinkButton id="lbSelect" runat="server" Text="确定" OnClientClick="return f_chosen('hdSelectItemIds');" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="hdFilterSQL" runat="server" />
    <a href="PerformerPositionLevel.aspx?SolutionIds=<%= SolutionId %>&amp;SelectedLevels=&amp;CurrentLevels=" target="_blank">职等</a>
  </form>
</body>
</html>
