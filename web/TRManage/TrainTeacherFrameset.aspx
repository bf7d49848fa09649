<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainTeacherFrameset" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainTeacherFrameset</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDTreeView id="kdTreeView" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <iframe name="frmright"></iframe>
    <script>var node; document.onclick = function (e) { var l = e.target.closest('label'); if (l && l.getAttribute('CID')) node = l; };</script>
    <a href="#" onclick="window.open('TrainTeacherTypeEdit.aspx?parentid=' + node.getAttribute('CID') + '&amp;parenttext=' + encodeURIComponent(node.getAttribute('Text')))">新增类别</a>
    <a href="#" onclick="window.open('TrainTeacherTypeEdit.aspx?id=' + node.getAttribute('CID'))">修改类别</a>
    <a href="#" onclick="fetch('ClientGetData.aspx?source=scjxlx&amp;id=' + node.getAttribute('CID')).then(function () { location.reload(); })">删除类别</a>
  </form>
</body>
</html>
