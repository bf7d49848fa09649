<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLSalaryPoint" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLSalaryPoint</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <uc1:framebase id="MyBanner1" runat="server" />
    <table id="ldg" border="1"></table>
    <script>var dict, rowid = '', rowname = ''; if (window.ldgdata) eval(ldgdata.split('~|$').join(';')); for (var i = 0; dict &amp;&amp; i < dict.facerows; i++) { var tr = ldg.insertRow(); dict.rowdata[i].split('|').forEach(function (v) { tr.insertCell().innerText = v; }); if (i) tr.onclick = function () { rowid = this.cells[0].innerText; rowname = this.cells[2].innerText; }; }
      function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }
      function MsgWindow(url) { open(url); }</script>
    <a href="SLSalaryPointEdit.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('SLSalaryPointEdit.aspx?IDS=' + rowid)">修改</a>
    <a href="#" onclick="alert(post('SLDataDispose.aspx', '&lt;Root&gt;&lt;OpeType&gt;BatchDelSalaryPointItem&lt;/OpeType&gt;&lt;IDS&gt;' + rowid + '\t&lt;/IDS&gt;&lt;Names&gt;' + rowname + '\t&lt;/Names&gt;&lt;/Root&gt;')); location.reload()">删除</a>
    <a href="#" onclick="location.href = 'SLSalaryPointData.aspx?inpIDs=' + rowid + '&amp;retUrl=SLSalaryPoint.aspx'">明细数据</a>
  </form>
</body>
</html>
