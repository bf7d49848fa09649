<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendanceRecordMain" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceRecordMain</title>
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
      function MsgWindow(url) { open(url); }</script>
    <a href="../Public/ReportFilter.aspx?usedfor=Attendance&amp;Type=YGKQ&amp;path=../Attendance/AttendanceRecordMain.aspx&amp;URL=../Report/WebReport_Main.aspx?ReportType=2">过滤</a>
    <a href="../Modify_26.aspx?Mode=add&amp;PeriodID=<%= periodid %>&amp;Type=<%: Request["Type"] %>" target="_blank">新增</a>
    <a href="#" onclick="window.open('../Modify_26.aspx?Mode=edit&amp;ID=' + keys[0] + '&amp;PeriodID=<%= periodid %>&amp;Type=<%: Request["Type"] %>')">修改</a>
    <a href="#" onclick="window.open('../MutliModifyAttendanceRecord.aspx?Mode=edit&amp;RecordIds=' + keys[0] + '&amp;periodid=<%= periodid %>&amp;Type=<%: Request["Type"] %>')">批量修改</a>
    <a href="../MutliModifyAttendanceRecord.aspx?Mode=AllModifay&amp;periodid=<%= periodid %>&amp;Type=<%: Request["Type"] %>" target="_blank">全部修改</a>
    <a href="#" onclick="window.open('DeleteAttendanceRecord.aspx?RecordIds=' + keys[0])">删除</a>
    <a href="#" onclick="window.open('AuditingMutliRecords.aspx?RecordIds=' + keys[0])">审核</a>
    <a href="AuditingAllRecords.aspx?Type=<%: Request["Type"] %>" target="_blank">全部审核</a>
    <a href="#" onclick="window.open('AntiAuditingRecords.aspx?RecordIds=' + keys[0])">反审核</a>
    <a href="FormulaSelectList.aspx?actiontype=attendance&amp;periodid=<%= periodid %>" target="_blank">计算</a>
    <a href="AttendanceInfoLoadStep.aspx" target="_blank">导入</a>
    <a href="SynchronizeConfirm.aspx?periodID=<%= periodid %>" target="_blank">同步假期</a>
    <a href="SynchronizeAttendance.aspx" target="_blank">同步确认</a>
    <a href="#" onclick="window.open('VacationInfoList.aspx?EM_ID=' + keys[1] + '&amp;RecordID=' + keys[0])">请假信息</a>
    <a href="#" onclick="window.open('PersonalAttendanceRecord.aspx?EM_ID=' + keys[1])">员工考勤记录</a>
    <a href="SendMessage.aspx" target="_blank">发送消息</a>
  </form>
</body>
</html>
