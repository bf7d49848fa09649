<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendanceInfoLoadStep2" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceInfoLoadStep2</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <erp:KDErpButton id="ImageNext" runat="server" />
    <asp:DropDownList id="ddlEmployeeCode" runat="server" />
    <asp:DropDownList id="ddlPeriodID" runat="server"><asp:ListItem Value="" /></asp:DropDownList>
    <asp:RadioButtonList id="RadioButtonList1" runat="server" />
    <span id="message" runat="server"></span>
  </form>
</body>
</html>
