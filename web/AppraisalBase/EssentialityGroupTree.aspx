<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.EssentialityGroupTree" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EssentialityGroupTree</title>
  <script type="text/javascript">
    // 选中的分组：点击树上的节点（CID 为分组 ID；根节点没有 CID），右框列出它的重要性等级
    var groupid = "<%= SelectedID %>";
    document.onclick = function (e) { var l = e.target.closest("label[CID]"); if (l) groupid = l.getAttribute("CID"); };
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <a href="javascript:window.open('EssentialityGroupEdit.aspx')">新增分组</a>
    <a href="javascript:window.open('EssentialityGroupEdit.aspx?GroupId=' + groupid)">修改分组</a>
    <a href="javascript:window.open('EssentialityGroupDrop.aspx?groupId=' + groupid)">删除分组</a>
    <asp:LinkButton id="lbRefresh" runat="server" Text="刷新" />
    <iframe name="right" src="EssentialityList.aspx?a=1&amp;groupId=<%= SelectedID == "" ? "null" : SelectedID %>"></iframe>
  </form>
</body>
</html>
