<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodKPICategoryList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodKPICategoryList</title>
  <script type="text/javascript">
    // PeriodKPICategoryCreate's 确定 hands the chosen categories ("id,id,"); lbAddKPICategory adds them to the group.
    function f_addKPICategories(ids) { document.getElementById("hdKPICategoryIds").value = ids; __doPostBack("lbAddKPICategory", ""); }
    // The group's types can no longer change: the toolbar keeps only what does not change them.
    function showtoolbar() {
      var hide = function () { [].forEach.call(document.querySelectorAll(".modtype"), function (a) { a.style.display = "none"; }); };
      if (document.readyState == "loading") document.addEventListener("DOMContentLoaded", hide); else hide();
    }
    // The grid's row events (set only while the types may change): Delete on a marked row drops it, a marked row opens the weights.
    function f_delete() { var r = document.querySelector("tr.chosen[itemid]"); if (r) window.open("PeriodKPICategoryDrop.aspx?DeleteItemsID=" + r.getAttribute("itemid")); }
    function f_modify() { window.open("PeriodKPICategoryUpdate.aspx?periodId=<%= _periodId %>&groupid=<%= _groupId %>"); }
    document.addEventListener("click", function (e) {
      var r = e.target.closest && e.target.closest("tr[itemid]"), g = document.getElementById("dgItemList");
      if (!r) return;
      [].forEach.call(document.querySelectorAll("tr.chosen"), function (x) { x.classList.remove("chosen"); });
      r.classList.add("chosen");
      if (g && g.getAttribute("onrowselected") && !e.target.closest("a[href]")) f_modify();
    });
    document.addEventListener("keydown", function (e) { var g = document.getElementById("dgItemList"); if (e.key == "Delete" && g && g.getAttribute("ondeletekeydown")) f_delete(); });
  </script>
  <style>tr.chosen { background: #fae9b0; }</style>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="PeriodKPICategoryDetail.aspx?categoryId=<%# Eval("KPICategoryID") %>&amp;groupId=<%= _groupId %>" target="_blank"><%# GetKPICategoryName((Guid)Eval("KPICategoryID")) %></a>
          <a class="modtype" href="PeriodKPICategoryDrop.aspx?DeleteItemsID=<%# Eval("ID") %>" target="_blank">删除</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# Transfer((decimal)Eval("Weight")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdSelectItemIds" runat="server" />
    <input type="hidden" id="hdKPICategoryIds" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbAddKPICategory" runat="server" />
    <a class="modtype" href="PeriodKPICategoryCreate.aspx?groupId=<%= _groupId %>" target="_blank" rel="opener">引入指标类型</a>
    <a href="PeriodKPICategoryUpdate.aspx?periodId=<%= _periodId %>&amp;groupid=<%= _groupId %>" target="_blank">设置类型权重</a>
  </form>
</body>
</html>
