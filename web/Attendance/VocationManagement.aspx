<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.VocationManagement" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>VocationManagement</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" Text="刷新" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <input type="hidden" id="PageRtnValue" runat="server" />
    <asp:Label id="period" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script>var keys = []; document.onclick = function (e) { var tr = e.target.closest('tr'); if (tr && tr.querySelector('td[style*="display:none"]')) { keys = [].map.call(tr.querySelectorAll('td[style*="display:none"]'), function (td) { return td.innerText; }); } };
      function post(url, xml) { var x = new XMLHttpRequest(); x.open('POST', url, false); x.send(xml); return x.responseText; }</script>
    <a href="../Public/ReportFilter.aspx?usedfor=Attendance&amp;Type=JQGL&amp;path=../Attendance/VocationManagement.aspx">过滤</a>
    <a href="#" onclick="window.open('../VocationSet.aspx?EmployeeIDs=' + keys[0] + '&amp;BeginDate=<%= BeginTime %>&amp;EndDate=<%= EndTime %>')">修改额度</a>
    <a href="../VocationSet.aspx?AllModifay=true&amp;BeginDate=<%= BeginTime %>&amp;EndDate=<%= EndTime %>" target="_blank">全部修改</a>
    <a href="#" onclick="window.open('DeleteVocationSet.aspx?EmployeeIDs=' + keys[0])">删除额度</a>
    <a href="#" onclick="if (post('DataDispose.aspx', '&lt;Root&gt;&lt;OpeType&gt;BatchDelVocationSet&lt;/OpeType&gt;&lt;IDS&gt;' + keys[0] + '&lt;/IDS&gt;&lt;StartDate&gt;<%= BeginTime %>&lt;/StartDate&gt;&lt;EndDate&gt;<%= EndTime %>&lt;/EndDate&gt;&lt;/Root&gt;') == 'true') __doPostBack('lbRefresh', '')">删除本期额度</a>
    <a href="FormulaSelectList.aspx?actiontype=vocation&amp;periodid=<%= PeriodIdString %>" target="_blank">计算</a>
    <a href="#" onclick="window.open('VocationSetForPerson.aspx?EM_ID=' + keys[0] + '&amp;BeginDate=<%= BeginTime %>&amp;EndDate=<%= EndTime %>')">员工假期</a>
  </form>
</body>
</html>
