<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.APResultWizard1" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APResultWizard1</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:TextBox id="txtSheetName" runat="server" />
    <input type="file" id="uploadFile" runat="server" />
    <erp:KDErpButton id="ImageNext" runat="server" />
    <span id="message" runat="server"></span>
    <input type="hidden" id="examType" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
