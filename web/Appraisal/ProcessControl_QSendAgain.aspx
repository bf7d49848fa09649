<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ProcessControl_QSendAgain" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessControl_QSendAgain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdUserSelectedItems" runat="server" />
    <input type="hidden" id="hdSeletedItems" runat="server" />
    <asp:LinkButton id="lkbUpdate" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="f_sendAgain(); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <script type="text/javascript">
      // 确定: the ticked checkers (a node's CID is "checker/detail"), comma-separated, to hdUserSelectedItems; lkbUpdate sends them the questionnaire again.
      function f_sendAgain() {
        document.getElementById("hdUserSelectedItems").value = [].map.call(document.querySelectorAll("label[CID] > input:checked"), function (b) { return b.parentNode.getAttribute("CID"); }).filter(function (c) { return c.indexOf("/") > 0; }).join(",");
        __doPostBack("lkbUpdate", "");
      }
    </script>
    <erp:KDTreeView id="trvActor" runat="server" />
  </form>
</body>
</html>
