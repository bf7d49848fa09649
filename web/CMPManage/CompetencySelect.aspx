<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencySelect" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencySelect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="top.opener.f_setCompetency(ids.join(','), names); top.close(); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="top.close(); return false;" />
    <script type="text/javascript">
      // 所点的素质指标行（行带 itemid），再点取消；确定把它们的 ID 与名称（素质指标列）交给打开选择窗口的页面
      var ids = [], names = [];
      document.addEventListener("click", function (e) {
        var r = e.target.closest && e.target.closest("tr[itemid]");
        if (!r) return;
        var id = r.getAttribute("itemid"), i = ids.indexOf(id);
        if (i < 0) { ids.push(id); names.push(r.cells[r.cells.length - 1].textContent.trim()); r.classList.add("chosen"); }
        else { ids.splice(i, 1); names.splice(i, 1); r.classList.remove("chosen"); }
      });
    </script>
    <style>tr.chosen { background: #fae9b0; }</style>
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="CategoryName" />
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Content" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbDrop" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdErrorMsg" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
  </form>
</body>
</html>
