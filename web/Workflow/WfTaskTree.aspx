<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfTaskTree" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfTaskTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDTreeView id="KDTreeViewTask" runat="server" />
    <script type="text/javascript">
      // 所选节点的 ID（节点 CID）
      var selectedId = "";
      document.onclick = function (e) { var l = e.target.closest("label[CID]"); if (l) { selectedId = l.getAttribute("CID"); if (window.f_selected) f_selected(selectedId); } };
    </script>
    <script type="text/javascript">
      function f_selected(id) { parent.frames["frmList"].location.href = "WfTaskList.aspx?actType=<%= actType %>&id=" + id; }
    </script>
  </form>
</body>
</html>
