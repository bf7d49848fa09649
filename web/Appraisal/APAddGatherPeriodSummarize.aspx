<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.APAddGatherPeriodSummarize" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APAddGatherPeriodSummarize</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtGatherPeriodName" runat="server" />
    <erp:KDErpButton id="btn_new" runat="server" OnClientClick="__doPostBack('lbNew', ''); return false;" />
    <erp:KDErpButton id="btn_cancel" runat="server" OnClientClick="window.close(); return false;" />
    <asp:LinkButton id="lbNew" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdGatherPeriodId" runat="server" />
    <iframe id="frmGatherPeriods" name="frmGatherPeriods" src="../Workflow/ChooseGatherPeriods.aspx"></iframe>
    <script type="text/javascript">
      // 考核周期：在框中的汇总周期列表点一行（itemid 即周期 ID、name 即名称），填入 hdGatherPeriodId 与 txtGatherPeriodName
      function f_watchPeriods(frame) {
        var doc = frame.contentWindow.document;
        if (doc.__watched) return;
        doc.__watched = true;
        doc.addEventListener('click', function (e) {
          var r = e.target.closest('tr[itemid]');
          if (r) { document.getElementById('hdGatherPeriodId').value = r.getAttribute('itemid'); document.getElementById('txtGatherPeriodName').value = r.getAttribute('name'); }
        });
      }
      var frm = document.getElementById('frmGatherPeriods');
      frm.addEventListener('load', function () { f_watchPeriods(frm); });
      if (frm.contentDocument && frm.contentDocument.readyState == 'complete') f_watchPeriods(frm);
    </script>
  </form>
</body>
</html>
