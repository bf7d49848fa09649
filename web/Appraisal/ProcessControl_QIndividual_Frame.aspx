<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ProcessControl_QIndividual_Frame" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessControl_QIndividual_Frame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDTabStrip id="KDTabStrip1" runat="server">
      <ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab />
    </erp:KDTabStrip>
    <input type="hidden" id="hdStutas" runat="server" />
    <input type="hidden" id="itemid" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
