<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveRefCategoryTree" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveRefCategoryTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="if (node) { opener.document.getElementById('hdCategoryId').value = node.getAttribute('CID'); opener.document.getElementById('txtCategory').value = node.getAttribute('Text'); window.close(); } return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <script type="text/javascript">
      // 所点的绩效指标类型节点（CID 即类型 ID、Text 即名称），确定交回打开本页的新建/修改目标页的 hdCategoryId、txtCategory
      var node = null;
      document.onclick = function (e) { var l = e.target.closest("label[CID]"); if (l) node = l; };
    </script>
    <asp:LinkButton id="lbRefresh" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
