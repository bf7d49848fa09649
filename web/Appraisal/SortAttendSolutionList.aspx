<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SortAttendSolutionList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SortAttendSolutionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="PeriodName" />
        <asp:BoundColumn DataField="SolutionName" />
      </Columns>
    </kd:KDGrid>
    <asp:Literal id="ltscript" runat="server" />
    <script type="text/javascript">
      // 所点的行（行带 itemid），再点取消；确定交给打开本页的排序方案
      document.addEventListener("click", function (e) { var r = e.target.closest && e.target.closest("tr[itemid]"); if (r) r.classList.toggle("chosen"); });
      function f_ok() {
        var rows = document.querySelectorAll("tr.chosen[itemid]"), attr = function (a) { return [].map.call(rows, function (r) { return r.getAttribute(a); }).join(","); };
        if (opener && opener.f_addSolutions) opener.f_addSolutions(attr("itemid"));
        close();
      }
    </script>
    <style>tr.chosen { background: #fae9b0; }</style>
    <a href="javascript:f_ok()">确定</a>
  </form>
</body>
</html>
