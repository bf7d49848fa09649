<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.PositionTitleSelect" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionTitleSelect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript">
      // 选中的职称：点击树上的职称（类别节点的 CID 以 Category 结尾，不能选）
      var node = null;
      document.onclick = function (e) { var l = e.target.closest("label[CID]"); if (l && !/Category$/.test(l.getAttribute("CID"))) node = l; };
    </script>
    <erp:KDErpButton id="imgBtn1" runat="server" OnClientClick="if (node && window.opener) opener.f_setTitle(node.getAttribute('CID'), node.getAttribute('Text')); window.close(); return false;" />
    <erp:KDErpButton id="imgBtn2" runat="server" OnClientClick="window.close(); return false;" />

    <kd:KDTreeView id="treeview" runat="server" />
  </form>
</body>
</html>
