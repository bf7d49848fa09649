<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqPositionImport" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqPositionImport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hrp:HRPrint id="myLedger" runat="server" />
    <asp:LinkButton id="lbnImport" runat="server" Text="导入" OnClientClick="f_collect();" />
    <script type="text/javascript">
      // A click on a row ticks or unticks it; 导入 takes each ticked row's post and number as "positionid|reqnumber" (the columns the ledger is headed by)
      document.onclick = function (e) { var tr = e.target.closest("tr"); if (tr && tr.querySelector('td[style*="display:none"]')) tr.classList.toggle("chosen"); };
      function f_collect() {
        var out = [], rows = document.querySelectorAll("tr.chosen");
        for (var i = 0; i < rows.length; i++) {
          var heads = rows[i].closest("table").rows[0].cells, v = {};
          for (var c = 0; c < heads.length; c++) v[heads[c].textContent.trim().toLowerCase()] = rows[i].cells[c] ? rows[i].cells[c].textContent.trim() : "";
          out.push(v.positionid + "|" + v.reqnumber);
        }
        document.getElementById("hdPositionIds").value = out.join(",");
      }
    </script>
    <style>tr.chosen { background: #fae9b0; }</style>
    <input type="hidden" id="hdPositionIds" runat="server" />
    <input type="hidden" id="hdActivityId" runat="server" />
    <input type="hidden" id="hdCanImport" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
