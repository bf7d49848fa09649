<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.RelationList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RelationList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <ie:TreeView id="treeView" runat="server" />
    <input type="hidden" id="hdUserSelectedItems" runat="server" />
    <input type="hidden" id="hdSeletedItems" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="return f_sure();" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <script type="text/javascript">
      // 所选关系：节点数据为关系的 ID；选定的关系交给打开本页的向导
      document.onclick = function (e) {
        var a = e.target.closest("a[nodedata]");
        if (!a) return;
        document.getElementById("hdSeletedItems").value = a.getAttribute("nodedata");
        document.getElementById("hdUserSelectedItems").value = a.innerText;
        e.preventDefault();
      };
      function f_sure() {
        var id = document.getElementById("hdSeletedItems").value;
        if (id) opener.f_setRelation(id, document.getElementById("hdUserSelectedItems").value);
        close();
        return false;
      }
    </script>
  </form>
</body>
</html>
