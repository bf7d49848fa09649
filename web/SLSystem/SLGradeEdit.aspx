<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLGradeEdit" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLGradeEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script>var row = {}; document.onclick = function (e) { var tr = e.target.closest('tr'); if (tr && tr.querySelector('td[field]')) { row = {}; [].forEach.call(tr.querySelectorAll('td[field]'), function (td) { row[td.getAttribute('field')] = td.innerText; }); } };
      function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }
      function audit(status) { alert(post('SLDataDispose.aspx', '<Root><OpeType>SLGradeAudit</OpeType><Value>' + row.FID + '\n</Value><Status>' + status + '</Status><Names>' + (row['HR_V_SLDefGradeCalc_EmployeeInfo.Name'] || '') + '\n</Names></Root>')); location.reload(); }</script>
    <a href="#" onclick="audit(1)">审核</a>
    <a href="#" onclick="audit(0)">反审核</a>
    <a href="SLGradeEditAdvance.aspx" target="_blank">高级</a>
  </form>
</body>
</html>
