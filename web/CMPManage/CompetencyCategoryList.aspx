<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyCategoryList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyCategoryList</title>
  <script type="text/javascript">
    // 选中的类别：点击树上的节点（CID 为类别 ID；根节点没有 CID）
    var categoryid = "";
    document.onclick = function (e) { var l = e.target.closest("label[CID]"); if (l) document.getElementById("hdCategoryId").value = categoryid = l.getAttribute("CID"); };
    function f_refresh() { __doPostBack("lbRefresh", ""); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <a href="javascript:window.open('CompetencyCategoryEdit.aspx?flag=add&categoryId=' + (categoryid || 'null'))">新增类别</a>
    <a href="javascript:window.open('CompetencyCategoryEdit.aspx?flag=edit&categoryId=' + categoryid)">修改类别</a>
    <a href="javascript:window.open('CompetencyCategoryDrop.aspx?id=' + categoryid)">删除类别</a>
    <asp:LinkButton id="lbRefresh" runat="server" Text="刷新" />
    <asp:LinkButton id="lbnDelete" runat="server" />
    <input type="hidden" id="hdCategoryId" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <iframe name="frmright" src="CompetencyList.aspx?type=root&amp;categoryId=&amp;flag=<%= Request["flag"] %>&amp;multi=true"></iframe>
  </form>
</body>
</html>
