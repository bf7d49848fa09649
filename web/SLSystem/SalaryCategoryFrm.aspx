<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SalaryCategoryFrm" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SalaryCategoryFrm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="treeview" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <iframe name="frmright"></iframe>
    <script>var nodeid = '', nodetext = ''; document.onclick = function (e) { var l = e.target.closest('[cid]'); if (l) { nodeid = l.getAttribute('cid'); nodetext = l.innerText; } };</script>
    <a href="#" onclick="window.open('CreateSalaryCategory.aspx?catetoryCode=' + encodeURIComponent(nodetext.split(' (')[0]))">新增</a>
    <a href="#" onclick="window.open('ModifySalaryCategory.aspx?CategoryID=' + nodeid)">修改</a>
    <a href="#" onclick="window.open('SLSalaryPointDeleteSalaryCategory.aspx?CategoryID=' + nodeid + '&amp;NodeText=' + encodeURIComponent(nodetext))">删除</a>
    <a href="#" onclick="window.open('SLEmpAtb.aspx?CategoryID=' + nodeid, 'frmright')">职员属性</a>
  </form>
</body>
</html>
