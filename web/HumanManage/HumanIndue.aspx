<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanIndue" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanIndue</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdDate" runat="server" />
    <a href="javascript:window.open('HumanIndueSearch.aspx')">查询</a>
    <script type="text/javascript">
      // 查询：HumanIndueSearch 交回起止日期，按它重列
      function f_search(begin, end) { document.getElementById("hdDate").value = begin; document.getElementById("hdDate1").value = end; __doPostBack("lbSave", ""); }
    </script>
    <input type="hidden" id="hdDate1" runat="server" />
    <input type="hidden" id="hdEmpIds" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:Literal id="ltScript" runat="server" />
    <input type="hidden" id="hdEmployeeName" runat="server" />
    <a href="#" onclick="F7Open('employee', true, 'f_setEmployees'); return false;">选择职员</a>
    <script type="text/javascript">
      // 选择职员：F7 页（employee）交回所选职员，其姓名以逗号相连放入 hdEmployeeName（表格按姓名过滤），回发 lbSave 重列
      function f_setEmployees(ids, names) { document.getElementById("hdEmployeeName").value = names.join(","); __doPostBack("lbSave", ""); }
    </script>
    <kd:KDSpread id="KDSpread1" runat="server" />
  </form>
</body>
</html>
