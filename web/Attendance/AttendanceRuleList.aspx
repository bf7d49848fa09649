<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendanceRuleList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceRuleList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:LinkButton id="lbCopy" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <input type="hidden" id="hdSelectId" runat="server" />
    <table id="ldg" border="1"></table>
    <script>var dict, rowid = '', rowname = ''; if (window.ldgdata) eval(ldgdata.split('~|$').join(';')); for (var i = 0; dict &amp;&amp; i < dict.facerows; i++) { var tr = ldg.insertRow(); dict.rowdata[i].split('|').forEach(function (v) { tr.insertCell().innerText = v; }); if (i) tr.onclick = function () { rowid = this.cells[0].innerText; rowname = this.cells[2].innerText; }; }
      function MsgWindow(url) { open(url); }</script>
    <a href="../FormulaManage/FormulaEditFrame.aspx?type=70" target="_blank">新增</a>
    <a href="#" onclick="window.open('../FormulaManage/FormulaEditFrame.aspx?type=70&amp;id=' + rowid)">修改</a>
    <a href="#" onclick="hdSelectId.value = rowid; __doPostBack('lbCopy', '')">复制</a>
    <a href="#" onclick="hdSelectId.value = rowid; __doPostBack('lbDelete', '')">删除</a>
  </form>
</body>
</html>
