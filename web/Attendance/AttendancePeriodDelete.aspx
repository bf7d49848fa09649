<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendancePeriodDelete" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendancePeriodDelete</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltDeleteItemInfo" runat="server" />
    <asp:Label id="lbShowText" runat="server" />
    <input type="hidden" id="PageSize" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="LinkButton1" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" OnClientClick="__doPostBack('LinkButton1', ''); return false;" />
    <erp:KDErpButton id="imgHightLevel" runat="server" />
  </form>
</body>
</html>
