<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.PopedomList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PopedomList</title>
  <script type="text/javascript">
    // A right clicked in the tree (its label's CID and Tag 一级菜单/二级菜单): the users holding it, in frmright
    // (EmployeeList). The tree's own MOnClick behaviour calls f_onclick; this page calls it on a click.
    function f_onclick(label) {
      label = label || (window.event && window.event.target.closest("label[CID]"));
      if (!label) return false;
      window.open("EmployeeList.aspx?rightID=" + encodeURIComponent(label.getAttribute("CID")) + "&typeName=" + encodeURIComponent(label.getAttribute("Tag")), "frmright");
      return false;
    }
    document.addEventListener("click", function (e) { var l = e.target.closest && e.target.closest("label[CID]"); if (l) f_onclick(l); });
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="treeView" runat="server" />
  </form>
</body>
</html>
