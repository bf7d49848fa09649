<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendanceRuleExcute" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceRuleExcute</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSure" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgBtnAdvance" runat="server" />
    <asp:Label id="lbShowText" runat="server" />
    <input type="hidden" id="hdActionType" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
