<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainClassTypeTree" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainClassTypeTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDTreeView id="kdTreeView" runat="server" />
    <iframe name="frmright"></iframe>
    <%-- 作为课程选择窗口打开时（EmpTrainNoteAdd、TrainActivityClassEdit 的"选择课程"），右框课程列表 TrainClassList 的确定把所点的课程交给本窗口的 opener.f_setClass --%>
    <script>var node; document.onclick = function (e) { var l = e.target.closest('label'); if (l && l.getAttribute('CID')) node = l; };</script>
    <a href="#" onclick="window.open('ClasstypeEdit.aspx?parentid=' + node.getAttribute('CID') + '&amp;parenttext=' + encodeURIComponent(node.getAttribute('Text')))">新增类别</a>
    <a href="#" onclick="window.open('ClasstypeEdit.aspx?id=' + node.getAttribute('CID'))">修改类别</a>
    <a href="#" onclick="fetch('ClientGetData.aspx?source=sckclx&amp;id=' + node.getAttribute('CID')).then(function () { location.reload(); })">删除类别</a>
  </form>
</body>
</html>
