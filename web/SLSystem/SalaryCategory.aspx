<%@ Page Language="C#" AutoEventWireup="false" Inherits="KingDee.HR_SLWeb.SLSystem.SalaryCategory" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SalaryCategory</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="Label1" runat="server" />
    <asp:RadioButtonList id="rbl_Category" runat="server" />
    <asp:Label id="Label2" runat="server" />
    <input type="hidden" id="hdSearchCondition" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script>var row = {}; document.onclick = function (e) { var tr = e.target.closest('tr'); if (tr && tr.querySelector('td[field]')) { row = {}; [].forEach.call(tr.querySelectorAll('td[field]'), function (td) { row[td.getAttribute('field')] = td.innerText; }); } };
      function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }
</script>
    工资项目代码 <input id="itemid" /> 名称 <input id="itemname" />
    <a href="#" onclick="alert(post('SLDataDispose.aspx', '&lt;Root&gt;&lt;OpeType&gt;AddSalaryItem&lt;/OpeType&gt;&lt;CatID&gt;<%= CatID %>&lt;/CatID&gt;&lt;ItemID&gt;' + itemid.value + '&lt;/ItemID&gt;&lt;ItemName&gt;' + itemname.value + '&lt;/ItemName&gt;&lt;/Root&gt;')); location.reload()">增加项目</a>
    <a href="#" onclick="alert(post('SLDataDispose.aspx', '&lt;Root&gt;&lt;OpeType&gt;DelSalaryItem&lt;/OpeType&gt;&lt;IDS&gt;' + row.FID + '&lt;/IDS&gt;&lt;ItemName&gt;' + row.FItemName + '&lt;/ItemName&gt;&lt;Status&gt;' + row.StaValue + '&lt;/Status&gt;&lt;/Root&gt;')); location.reload()">删除项目</a>
  </form>
</body>
</html>
