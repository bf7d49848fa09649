<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ProcessCheckerManager" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessCheckerManager</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <kd:KDGrid id="dgCheckerList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgCheckerList1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lkbAdd" runat="server" Text="添加" OnClientClick="f_chosenCheckers();" />
    <script type="text/javascript">
      // 所点的评价人行（行带 itemid 即职员 ID、name 即姓名），再点取消；提交前以 "ID~姓名"，"|" 相隔，放进 hdSelectItemIDs
      document.addEventListener("click", function (e) { var r = e.target.closest && e.target.closest("tr[itemid]"); if (r) r.classList.toggle("chosen"); });
      function f_chosenCheckers() {
        document.getElementById("hdSelectItemIDs").value = [].map.call(document.querySelectorAll("tr.chosen[itemid]"), function (r) { return r.getAttribute("itemid") + "~" + r.getAttribute("name"); }).join("|");
      }
    </script>
    <style>tr.chosen { background: #fae9b0; }</style>
    <erp:KDErpButton id="btnAddSurveyType" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <input type="hidden" id="hdSelectItemIDs" runat="server" />
    <asp:DropDownList id="ddlSurvey" runat="server" />
  </form>
</body>
</html>
