<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodKPICategoryCreate" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodKPICategoryCreate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="f_ok(); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <script type="text/javascript">
      // 确定: the ticked categories (a node's CID), each followed by ",", to the opener's 指标类型 list, which adds them.
      function f_ok() {
        var s = "", boxes = document.querySelectorAll("label[CID] > input:checked");
        for (var i = 0; i < boxes.length; i++) s += boxes[i].parentNode.getAttribute("CID") + ",";
        if (opener && opener.f_addKPICategories) opener.f_addKPICategories(s);
        close();
      }
    </script>
  </form>
</body>
</html>
