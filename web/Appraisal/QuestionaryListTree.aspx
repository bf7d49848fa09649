<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.QuestionaryListTree" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionaryListTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdUserSelectedItems" runat="server" />
    <input type="hidden" id="hdSeletedItems" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="if (node) { opener.f_setQuestionary(node.getAttribute('Tag'), node.getAttribute('Text')); window.close(); } return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDTreeView id="treeView" runat="server" />
    <script type="text/javascript">
      // 所点的问卷节点（节点的 Tag 为问卷 ID、Text 为问卷名），确定交回打开本页的窗口
      var node = null;
      document.onclick = function (e) { var l = e.target.closest("label[Tag]"); if (l) node = l; };
    </script>
  </form>
</body>
</html>
