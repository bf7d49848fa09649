<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.AccessoryMain" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AccessoryMain</title>
  <script type="text/javascript">
    // 选中的文件类别：点击树上的节点（CID 为类别的 ID，根节点为顶层类别的 ParentID）
    var node = null;
    document.onclick = function (e) { var l = e.target.closest("label[CID]"); if (l) node = l; };
    function f_id() { return node ? node.getAttribute("CID") : ""; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="treeview" runat="server" />
    <a href="javascript:window.open('AccessoryCategoryForm.aspx?Mode=Add&ParentID=' + f_id())">新增类别</a>
    <a href="javascript:window.open('AccessoryCategoryForm.aspx?Mode=Edit&CategoryID=' + f_id())">修改类别</a>
    <a href="javascript:window.open('AccessoryCategoryDelete.aspx?ItemsID=' + f_id())">删除类别</a>
    <a href="javascript:location.reload()">刷新</a>

    <uc1:framebase id="MyBanner1" runat="server" />
    <iframe name="frmright" src="AccessoryManage.aspx?Mode=All"></iframe>
  </form>
</body>
</html>
