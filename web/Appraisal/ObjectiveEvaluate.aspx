<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveEvaluate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveEvaluate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltscript" runat="server" />
    <erp:KDTabStrip id="KDTabStrip1" runat="server">
      <ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab />
    </erp:KDTabStrip>
    <input type="hidden" id="hdPeriodSummaryXML" runat="server" />
    <input type="hidden" id="hdItemChangeXML" runat="server" />
    <input type="hidden" id="hdTabStripIndex" runat="server" />
    <input type="hidden" id="Status" runat="server" />
    <input type="hidden" id="hdPeriodConfirmXML" runat="server" />
  </form>
</body>
</html>
