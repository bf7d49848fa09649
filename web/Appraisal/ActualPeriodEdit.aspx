<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualPeriodEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualPeriodEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <input type="hidden" id="hdValidFrom" runat="server" />
    <input type="hidden" id="hdValidTo" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
