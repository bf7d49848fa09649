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
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："假期周期ID~组织单元名!ID"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        return v('drpPeriod') + '~' + (v('hdunitid') == '' ? '' : v('txtUnitName') + '!' + v('hdunitid'));
      }
    </script>
  </form>
</body>
</html>
