<%@ Page Language="C#" Inherits="ZalleRia.ATSManage.WfATSSegmentTye" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfATSSegmentTye</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <kd:KDSpread id="KDSpread1" runat="server" />
    <input type="hidden" id="hdBillID" runat="server" />
    <script>var row = {}; document.onclick = function (e) { var tr = e.target.closest('tr'); if (tr && tr.querySelector('td[field]')) { row = {}; [].forEach.call(tr.querySelectorAll('td[field]'), function (td) { row[td.getAttribute('field')] = td.innerText; }); } };
      function post(source) { var x = new XMLHttpRequest(); x.open('POST', 'GetDataForClient.aspx?source=' + source + '&BillID=' + hdBillID.value + '&serviceType=<%= ServiceType %>&processID=<%= ProcessID %>&Subject=<%= Subject %>&SheetNo=<%= SheetNo %>&Status=<%= Status %>&ID=' + (row.IDs || ''), false); x.send(''); return x.responseText; }</script>
    <a href="ATSHolidayType.aspx" target="_blank">假期类型</a>
    <a href="#" onclick="window.open('WfATSDetailType.aspx?FBillID=' + hdBillID.value + '&amp;HolidayID=' + row.IDs + '&amp;SelEmpID=' + row.EmpID + '&amp;ServiceType=<%= ServiceType %>&amp;Status=<%= Status %>&amp;viewBill=<%= viewBill %>')">明细</a>
    <a href="#" onclick="window.open('WfATSDetail.aspx?FBillID=' + hdBillID.value + '&amp;HolidayID=' + row.IDs + '&amp;SelEmpID=' + row.EmpID + '&amp;ServiceType=<%= ServiceType %>&amp;Status=<%= Status %>&amp;Mothed=Open')">拆分明细</a>
    <a href="#" onclick="window.open('WfATSDetailView.aspx?BillID=' + hdBillID.value + '&amp;IDs=' + row.IDs + '&amp;ServiceType=<%= ServiceType %>')">查看明细</a>
    <a href="#" onclick="window.open('HolidayLimitView.aspx?EmpID=' + row.EmpID + '&amp;HolidayTypeID=' + row.HolidayTypeID + '&amp;StartDate=' + row.FLeaveDate + '&amp;Mothed=Open')">假期额度</a>
    <a href="#" onclick="alert(post('DeleteATSData'))">删除</a>
    <a href="WfATSDisuse.aspx?serviceType=<%= ServiceType %>&amp;rankcode=<%= PermissionString %>" target="_blank">作废记录</a>
    <a href="ATSFlowHelp.aspx?ServiceType=<%= ServiceType %>" target="_blank">使用说明</a>
  </form>
</body>
</html>
