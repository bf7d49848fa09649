<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendanceSetMain" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceSetMain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="AttendancePeriodSetList.aspx">考勤周期类型</a>
    <a href="SetAttendanceItemNotToDisplay.aspx">考勤项目设置</a>
  </form>
</body>
</html>
