<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLGradeSchemeList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLGradeSchemeList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:LinkButton id="lbnSchemeDeleted" runat="server" />
    <input type="hidden" id="hdSchemeID" runat="server" />
    <table id="ldg" border="1"></table>
    <script>var dict, rowid = '', rowname = ''; if (window.ldgdata) eval(ldgdata.split('~|$').join(';')); for (var i = 0; dict &amp;&amp; i < dict.facerows; i++) { var tr = ldg.insertRow(); dict.rowdata[i].split('|').forEach(function (v) { tr.insertCell().innerText = v; }); if (i) tr.onclick = function () { rowid = this.cells[0].innerText; rowname = this.cells[2].innerText; }; }
      function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }
      function MsgWindow(url) { open(url); }
      function calc() { var r = post('GetDataForClient.aspx?source=calculGradeCheck', '<Root>' + rowid + '</Root>'); if (r != 'true') { alert(r); return; } alert(post('GetDataForClient.aspx?source=clculateGrade', '<Root><IDS>' + rowid + '</IDS><Ranges><%= RangesCode %></Ranges></Root>')); }</script>
    <a href="SLGradeSchemeAdvance.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('SLGradeSchemeAdvance.aspx?SchemaId=' + rowid)">修改</a>
    <a href="#" onclick="hdSchemeID.value = rowid; __doPostBack('lbnSchemeDeleted', '')">删除</a>
    <a href="#" onclick="calc()">定级计算</a>
    <a href="#" onclick="alert(post('GetDataForClient.aspx?source=clculateSalary', '&lt;Root&gt;&lt;IDS&gt;' + rowid + '\t&lt;/IDS&gt;&lt;/Root&gt;'))">定薪计算</a>
    <a href="SLGradeEdit.aspx?Type=SLDefGradeEdit" target="_blank">修订定级数据</a>
    <a href="SLSalaryEdit.aspx?Type=SLDefSalaryEdit" target="_blank">修订定薪数据</a>
  </form>
</body>
</html>
