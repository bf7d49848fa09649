<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionDrop" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionDrop</title>
  <script type="text/javascript">
    // btSave's onclick: asks with the page's own question (the label); 取消 keeps the page from posting.
    function f_confirm() {
      var e = window.event, l = document.getElementById("lbShowText");
      if (!confirm(l ? l.innerText || l.textContent : "") && e) e.preventDefault();
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgHightLevel" runat="server" />
    <erp:KDErpButton id="btSave" runat="server" />
    <asp:Label id="lbShowText" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
