<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.ATSManage.WfATSHolidayExt" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfATSHolidayExt</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    主题 <input id="tbSubject" value="<%: Request["Subject"] %>" />
    单号 <input id="tbSheetNo" value="<%: SheetNo %>" />
    职员 <%: Row["EmpCode"] %> <%: Row["EmpName"] %>
    假期类型 <input id="tbHolidayType" readonly="readonly" value="<%: HolidayType %>" />
    <input type="hidden" id="hdHolidayTypeID" value="<%: Row["FHolidayTypeID"] %>" /><input type="hidden" id="hdUnit" value="<%: Row["FUnit"] %>" />
    开始 <input id="tbStartDate" type="date" value="<%= Format("FStartTime", "yyyy-MM-dd") %>" /><input id="tbStartTime" type="time" value="<%= Format("FStartTime", "HH:mm") %>" />
    结束 <input id="tbEndDate" type="date" value="<%= Format("FEndTime", "yyyy-MM-dd") %>" /><input id="tbEndTime" type="time" value="<%= Format("FEndTime", "HH:mm") %>" />
    请假长度 <%: Row["FLeaveLength"] %>
    备注 <input id="tbRemark" value="<%: Row["FRemark"] %>" />
    <script type="text/javascript">
      // 假期类型由 ATSHolidayType 的〔确定〕送回
      function f_setHolidayType(id, name, unit) { hdHolidayTypeID.value = id; tbHolidayType.value = name; hdUnit.value = unit; }
      function f_xml(s) { return String(s).replace(/&/g, "&amp;").replace(/</g, "&lt;"); }
      // GetDataForClient 读的包：各行一个字典（ID、EmpID、HolidayTypeID、StartDate、StartTime、EndDate、EndTime、FUnit …）
      function f_post(url, row) {
        var xml = "<d><v n='1'><d>";
        for (var k in row) xml += "<v n='" + k + "'>" + f_xml(row[k]) + "</v>";
        var x = new XMLHttpRequest();
        x.open("POST", url, false);
        x.send(btoa(unescape(encodeURIComponent(xml + "</d></v></d>"))));
        return x.responseText;
      }
      function f_row() {
        return { ID: "<%: Row["FHolidayID"] %>", EmpID: "<%: Row["FEmpID"] %>", EmpCode: "<%: Row["EmpCode"] %>", EmpName: "<%: Row["EmpName"] %>",
          HolidayTypeID: hdHolidayTypeID.value, HolidayType: hdHolidayTypeID.value, FUnit: hdUnit.value, StartDate: tbStartDate.value, StartTime: tbStartTime.value,
          EndDate: tbEndDate.value, EndTime: tbEndTime.value, FRemark: tbRemark.value, DetailChanged: "1" };
      }
      var query = "serviceType=<%: Request["serviceType"] %>&rankcode=<%: Request["rankcode"] %>&ProcessID=<%: Request["ProcessID"] %>&PositionID=<%: Request["PositionID"] %>";
      // 保存（Status 0）后以单据打开本页；提交（Status 1）后回到申请框架
      function f_save(source, status) {
        var r = f_post("GetDataForClient.aspx?source=" + source + "&Status=" + status + "&BillID=<%= BillID %>&" + query
          + "&Subject=" + encodeURIComponent(tbSubject.value) + "&SheetNo=" + encodeURIComponent(tbSheetNo.value), f_row());
        var message = r.split("@")[1];
        if (message != "") alert(message || r);
        else location = status == 0 ? "WfATSHolidayExt.aspx?" + query + "&BillId=<%= BillID %>&Subject=" + encodeURIComponent(tbSubject.value)
          : "../ATSFlows/WfATSSubjectFrame.aspx?" + query;
      }
    </script>
    <% if (Request["Approved"] != "1") { %>
    <a href="ATSHolidayType.aspx" target="_blank">选择假期类型</a>
    <a href="#" onclick="f_save('SaveATSFlowData', 0); return false;">保存</a>
    <a href="#" onclick="f_save('SubmitATSFlowData', 1); return false;">提交</a>
    <% } %>
    <a href="#" onclick="f_post('HolidayLimitView.aspx', f_row()); window.open('HolidayLimitView.aspx?Mothed=Open'); return false;">假期额度</a>
    <a href="WfATSDetailView.aspx?BillID=<%= BillID %>&amp;IDs=<%= Row["FHolidayID"] %>&amp;ServiceType=1" target="_blank">查看明细</a>
  </form>
</body>
</html>
