<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalResult_Audit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResult_Audit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSure" runat="server" />
    <erp:KDErpButton id="btnSure" runat="server" />
    <erp:KDErpButton id="btnHightLevel" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Label id="message" runat="server" />
    <asp:Literal id="title" runat="server" />
  </form>
</body>
</html>
