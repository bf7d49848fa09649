<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendanceInfoLoadStep3" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceInfoLoadStep3</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbsubmit" runat="server" />
    <asp:Repeater id="DocumentColumnRepeater" runat="server" />
    <asp:Repeater id="DictionaryColumnRepeater" runat="server" />
    <asp:Repeater id="DefaultRepeater" runat="server" />
    <div id="message" runat="server"></div>
    <erp:KDErpButton id="btnOK" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
  </form>
</body>
</html>
