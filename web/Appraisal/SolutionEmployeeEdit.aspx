<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionEmployeeEdit" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionEmployeeEdit</title>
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
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EmpName" />
        <asp:BoundColumn DataField="PositionName" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbAdd" runat="server" Text="增加" OnClientClick="F7Open('employee', true, 'f_addEmployees', rangesCode); return false;" />
    <script type="text/javascript">
      // F7（职员，可多选）交回所选行，由“增加”存下：组织单元负责人（ftype 0）为职员 ID（逗号相隔）；目标下达人、等级确定人为
      // “所在职位 ID…|职员 ID…”（两列同序，逗号相隔；F7 没有交回职位时职位为空）
      var rangesCode = "<%= RangesCode %>";
      function f_addEmployees(ids, names, fullnames, positions) {
        document.getElementById("addEmployeeText").value = <%= ftype %> == 0 ? ids.join(",")
          : ids.map(function (id, i) { return positions && positions[i] || ""; }).join(",") + "|" + ids.join(",");
        __doPostBack("lbAdd", "");
      }
    </script>
    <asp:LinkButton id="lbRemove" runat="server" Text="删除" OnClientClick="return f_chosen('removeEmployeeText');" />
    <asp:LinkButton id="lbSaveSetting" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="addEmployeeText" runat="server" />
    <input type="hidden" id="removeEmployeeText" runat="server" />
  </form>
</body>
</html>
