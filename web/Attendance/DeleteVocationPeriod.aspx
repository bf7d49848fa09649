<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.DeleteVocationPeriod" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DeleteVocationPeriod</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSure" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Label id="message" runat="server" />
    <asp:Literal id="title" runat="server" />
    <erp:KDErpButton id="imgHightLevel" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
  </form>
</body>
</html>
