<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendanceInfoLoadStep4" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceInfoLoadStep4</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtStatus" runat="server" />
    <erp:KDErpButton id="imgFinish" runat="server" />
    <span id="message" runat="server"></span>
  </form>
</body>
</html>
