<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AuditingAllRecords" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AuditingAllRecords</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Literal id="title" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:Label id="message" runat="server" />
    <erp:KDErpButton id="imgHightLevel" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
  </form>
</body>
</html>
