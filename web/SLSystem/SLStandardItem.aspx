<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLStandardItem" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLStandardItem</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script>var row = {}; document.onclick = function (e) { var tr = e.target.closest('tr'); if (tr && tr.querySelector('td[field]')) { row = {}; [].forEach.call(tr.querySelectorAll('td[field]'), function (td) { row[td.getAttribute('field')] = td.innerText; }); } };
      function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }
      function addItems(ids, names) { alert(post('GetDataForClient.aspx?source=addSlItem', '<Root><%= SchemeID %>~' + ids + '</Root>')); parent.location.reload(); }</script>
    <a href="SLSalaryItemTree.aspx" target="_blank">增加项目</a>
    <a href="#" onclick="alert(post('GetDataForClient.aspx?source=deleteSlItem', '&lt;Root&gt;' + row.FID + '&lt;/Root&gt;')); parent.location.reload()">删除项目</a>
  </form>
</body>
</html>
