<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.Attendance_advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceReport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:RadioButtonList id="rd_AuditStatus" runat="server">
      <asp:ListItem Value="1" /><asp:ListItem Value="0" /><asp:ListItem Value="-1" Selected="True" />
    </asp:RadioButtonList>
    <input type="hidden" id="hdradio" runat="server" />
    <asp:DropDownList id="ddl_periodList" runat="server" />
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回、考勤记录列表读的格式："审核状态~开始,截止日期~~考勤周期ID~组织单元名!代码"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        var s = document.querySelector('#rd_AuditStatus input:checked');
        return (s ? s.value : '') + '~' + (v('hdDate') == '' ? '' : v('hdDate') + ',' + v('hdDate1')) + '~~' + v('ddl_periodList') + '~' + (v('hdunitid') == '' ? '' : v('txtUnitName') + '!' + v('hdunitid'));
      }
      function onClientListChanged() { }
    </script>
  </form>
</body>
</html>
