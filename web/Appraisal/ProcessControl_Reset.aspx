<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ProcessControl_Reset" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessControl_Reset</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:Label id="normalMsg" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
