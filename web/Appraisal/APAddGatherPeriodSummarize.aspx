<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.APAddGatherPeriodSummarize" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APAddGatherPeriodSummarize</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtGatherPeriodName" runat="server" />
    <erp:KDErpButton id="btn_new" runat="server" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
    <asp:LinkButton id="lbNew" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdGatherPeriodId" runat="server" />
  </form>
</body>
</html>
