<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionTree" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionTree</title>
  <script type="text/javascript">
    // A post's node (nodedata "Position,name,id") is chosen by a click; 确定 hands it to the opener's f_setPosition(id, name).
    var chosen = null;
    document.addEventListener("click", function (e) {
      var a = e.target.closest && e.target.closest("#treeveiw a[nodedata]");
      if (!a) return;
      e.preventDefault();
      var d = a.getAttribute("nodedata").split(",");
      if (d[0] != "Position") return;
      var all = document.querySelectorAll("#treeveiw a");
      for (var i = 0; i < all.length; i++) all[i].className = "";
      a.className = "selected";
      chosen = { id: d[2], name: d[1] };
    }, true);
    function f_ok() {
      if (!chosen) return;
      if (window.opener && opener.f_setPosition) opener.f_setPosition(chosen.id, chosen.name);
      window.close();
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <ie:TreeView id="treeveiw" runat="server" />
    <erp:KDErpButton id="imgBtn1" OnClientClick="f_ok(); return false;" runat="server" />
    <erp:KDErpButton id="imgBtn2" OnClientClick="window.close(); return false;" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
