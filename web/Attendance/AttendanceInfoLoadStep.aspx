<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendanceInfoLoadStep" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceInfoLoadStep</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="ImageNext" runat="server" />
    <span id="message" runat="server"></span>
    <input type="file" id="uploadFile" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <input type="hidden" id="hdFilePath" runat="server" />
  </form>
</body>
</html>
