<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.CCAccountRight" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CCAccountRight</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" OnClientClick="window.close(); return false;" runat="server" />
    <erp:KDErpButton id="imgBtnSure" OnClientClick="f_collect();" runat="server" />
    <asp:Label id="txtAccount" runat="server" />
    <asp:Label id="txtName" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdWebsiteID" runat="server" />
  </form>
  <script type="text/javascript">
    // The spread's 选中 column (FIsSel) as a check box per site; 确定 posts the ticked sites' keys (FWebsiteID, "," between
    // them) in hdWebsiteID.
    (function () {
      var cells = document.querySelectorAll("#KDSpread1 td[field=FIsSel], td[field=FIsSel]");
      for (var i = 0; i < cells.length; i++) {
        var on = /^(1|true)$/i.test(cells[i].textContent.trim());
        cells[i].innerHTML = '<input type="checkbox" name="cbxSite"' + (on ? ' checked="checked"' : '') + ' />';
      }
    })();
    function f_collect() {
      var ids = [], rows = document.querySelectorAll("tr");
      for (var i = 0; i < rows.length; i++) {
        var box = rows[i].querySelector("input[name=cbxSite]"), id = rows[i].querySelector("td[field=FWebsiteID]");
        if (box && box.checked && id) ids.push(id.textContent.trim());
      }
      document.getElementById("hdWebsiteID").value = ids.join(",");
    }
  </script>
</body>
</html>
