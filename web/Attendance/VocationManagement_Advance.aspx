<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.VocationManagement_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>VocationManagement_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:DropDownList id="drpPeriod" runat="server" />
  </form>
</body>
</html>
