<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLVersionManage" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLVersionManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <uc1:framebase id="MyBanner1" runat="server" />
    <table id="ldg" border="1"></table>
    <script>var dict, rowid = '', rowname = ''; if (window.ldgdata) eval(ldgdata.split('~|$').join(';')); for (var i = 0; dict &amp;&amp; i < dict.facerows; i++) { var tr = ldg.insertRow(); dict.rowdata[i].split('|').forEach(function (v) { tr.insertCell().innerText = v; }); if (i) tr.onclick = function () { rowid = this.cells[0].innerText; rowname = this.cells[2].innerText; }; }
      function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }
      function MsgWindow(url) { open(url); }
      function ver(op, more) { alert(post('SLVersionDataDispose.aspx', '<Root><OpeType>' + op + '</OpeType><IDS>' + rowid + '\t</IDS><Names>' + rowname + '\t</Names>' + (more || '') + '</Root>')); location.reload(); }</script>
    <a href="SLVersionEdit.aspx?verSel=<%= VerType %>" target="_blank">新增</a>
    <a href="#" onclick="window.open('SLVersionEdit.aspx?verSel=<%= VerType %>&amp;IDS=' + rowid)">修改</a>
    <a href="#" onclick="ver('BatchDelSalaryVersion')">删除</a>
    <a href="#" onclick="ver('UpdateSalaryVersionStatus', '&lt;StatusVal&gt;1&lt;/StatusVal&gt;')">审核</a>
    <a href="#" onclick="ver('UpdateSalaryVersionStatus', '&lt;StatusVal&gt;0&lt;/StatusVal&gt;')">反审核</a>
    <a href="#" onclick="ver('UpdateSalaryVersionStatus', '&lt;StatusVal&gt;2&lt;/StatusVal&gt;')">发布</a>
    <a href="#" onclick="ver('BatchCopyVersion')">复制</a>
    <a href="SLSalarySchemeEdit.aspx?editMode=add" target="_blank">新增方案</a>
    <a href="#" onclick="window.open('SLSalarySchemeEdit.aspx?editMode=edit&amp;schemeID=' + rowid)">方案设置</a>
    <a href="#" onclick="window.open('SLPointStandardFrameset.aspx?schemeID=' + rowid)">薪酬标准</a>
    <a href="#" onclick="window.open('SLSchemeEmpList.aspx?VersionID=' + rowid)">适用职员</a>
    <a href="#" onclick="window.open('SLStandardRpt.aspx?VersionID=' + rowid)">薪酬标准表</a>
    <a href="SLDefGradeDetailRpt.aspx?Type=SLRptDefGradeDetail" target="_blank">定级报表</a>
    <a href="SLDefValueDetailRpt.aspx?Type=SLRptDefValueDetail" target="_blank">定薪报表</a>
    <a href="SLDefValueStatisticRpt.aspx?Type=SLRptDefValueStatistic" target="_blank">定薪统计报表</a>
    <a href="SLPointSTDetailRpt.aspx?Type=SLPointSTDetail" target="_blank">薪酬标准明细表</a>
    <a href="SLSalaryDataToPASetting.aspx?Type=SLSalaryDataToPA" target="_blank">薪酬数据应用设定</a>
    <a href="../Public/ReportFilter.aspx?Type=SLHistoryRpt&amp;path=../SLSystem/SLHisRpt.aspx" target="_blank">薪酬变更历史记录表</a>
  </form>
</body>
</html>
