<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ChangingHistoryManage" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ChangingHistoryManage</title>
  <script type="text/javascript">
    // The filter (employees 1, positions 2, units 3) hands back its query, which lists the matches in frmleft.
    var type = 3;
    function f_filter(t) { type = t; window.open("ChangingHistoryFilter.aspx?Type=" + t); }
    function f_search(sql) { var f = document.getElementById("leftform"); f.action = "../HumanManage/EmployeeLeftList.aspx?Type=" + type; f.hdParam.value = sql; f.submit(); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="javascript:f_filter(1)">职员</a>
    <a href="javascript:f_filter(2)">职位</a>
    <a href="javascript:f_filter(3)">组织单元</a>
    <iframe name="frmleft"></iframe>
    <iframe name="frmright" src="ChangingHistoryView.aspx"></iframe>
  </form>
  <form id="leftform" method="post" target="frmleft"><input type="hidden" name="hdParam" /></form>
</body>
</html>
