<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.GatherPeriodSolutions" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GatherPeriodSolutions</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><input type="radio" name="rdSolution" onclick="f_setSolution('<%# Eval("SolutionID") %>', '<%# Eval("PeriodID") %>', '<%# Eval("Category") %>')" /> <%# Eval("PeriodName") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# Eval("ValidFrom", "{0:yyyy-MM-dd}") %> - <%# Eval("ValidTo", "{0:yyyy-MM-dd}") %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="SolutionName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="Category" />
      </Columns>
    </kd:KDGrid>
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="hdSolutionID" runat="server" />
    <input type="hidden" id="hdOldPeriodID" runat="server" />
    <input type="hidden" id="hdNewGatherPeriodID" runat="server" />
    <input type="hidden" id="hdNewGatherPeriodName" runat="server" />
    <input type="hidden" id="hdCategory" runat="server" />
    <input type="hidden" id="hdValidFrom" runat="server" />
    <input type="hidden" id="hdValidTo" runat="server" />
    <iframe id="frmGatherPeriods" name="frmGatherPeriods" src="../Workflow/ChooseGatherPeriods.aspx"></iframe>
    <asp:LinkButton id="lbRedirect" runat="server" Text="一键对应" />
    <script type="text/javascript">
      // 一键对应：所选方案（本页的行：方案 ID、其考核周期 ID、方案类别）对应到下方所点的考核周期（汇总周期选择页的行带
      // itemid 即周期 ID、name、startdate、enddate），交给 lbRedirect 读的隐藏域。
      function set(id, v) { document.getElementById(id).value = v; }
      function f_setSolution(solutionId, periodId, category) { set('hdSolutionID', solutionId); set('hdOldPeriodID', periodId); set('hdCategory', category); }
      function f_watchPeriods(frame) {
        var doc = frame.contentWindow.document;
        if (doc.__watched) return;
        doc.__watched = true;
        doc.addEventListener('click', function (e) {
          var r = e.target.closest('tr[itemid]');
          if (r) { set('hdNewGatherPeriodID', r.getAttribute('itemid')); set('hdNewGatherPeriodName', r.getAttribute('name')); set('hdValidFrom', r.getAttribute('startdate')); set('hdValidTo', r.getAttribute('enddate')); }
        });
      }
      var frm = document.getElementById('frmGatherPeriods');
      frm.addEventListener('load', function () { f_watchPeriods(frm); });
      if (frm.contentDocument && frm.contentDocument.readyState == 'complete') f_watchPeriods(frm);
    </script>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
