<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.Attendance_advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>Attendance_advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:RadioButtonList id="rd_AuditStatus" runat="server" />
    <input type="hidden" id="hdradio" runat="server" />
    <asp:DropDownList id="ddl_periodList" runat="server" />
  </form>
</body>
</html>
