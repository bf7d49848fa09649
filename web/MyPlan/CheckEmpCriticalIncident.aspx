<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.CheckEmpCriticalIncident" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CheckEmpCriticalIncident</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="Msg" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnHightLevel" runat="server" />
  </form>
</body>
</html>
