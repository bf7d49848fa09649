<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.EditActualPeriod" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EditActualPeriod</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnOK" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <input type="hidden" id="HiddenFormula" runat="server" />
    <input type="hidden" id="HiddenNewIds" runat="server" />
    <input type="hidden" id="hdNameIDXml" runat="server" />
    <input type="hidden" id="hdOldPeriodNames" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <kd:KDSpread id="KDSpread1" runat="server" />
  </form>
</body>
</html>
