<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLPointStandard" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLPointStandard</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:Button id="Button1" runat="server" />
    <script>[].forEach.call(document.querySelectorAll('td[field=FAmount]'), function (td) { td.contentEditable = true; });
      function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }
      function rows() { var f = [].map.call(document.querySelector('tr td[field]').parentNode.querySelectorAll('td[field]'), function (td) { return td.getAttribute('field'); }); return '<root><col>' + f.map(function (c) { return '<c>' + c + '</c>'; }).join('') + '</col>' + [].map.call(document.querySelectorAll('tr'), function (tr) { var c = tr.querySelectorAll('td[field]'); return c.length ? '<row>' + [].map.call(c, function (td) { return '<c>' + td.innerText.replace(/&/g, '&amp;').replace(/</g, '&lt;') + '</c>'; }).join('') + '</row>' : ''; }).join('') + '</root>'; }</script>
    <a href="#" onclick="alert(post('GetDataForClient.aspx?source=modifyStandardData', rows()))">保存</a>
  </form>
</body>
</html>
