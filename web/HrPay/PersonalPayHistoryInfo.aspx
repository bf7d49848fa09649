<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HrPay.PersonalPayHistoryInfo" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonalPayHistoryInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hrp:HRPrint id="myLedger" runat="server" />
    <input type="hidden" id="hdType" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <input type="hidden" id="hdFilter" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbFilter" runat="server" />
  </form>
</body>
</html>
