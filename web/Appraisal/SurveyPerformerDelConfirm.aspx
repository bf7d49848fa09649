<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SurveyPerformerDelConfirm" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SurveyPerformerDelConfirm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltDeleteItemInfo" runat="server" />
    <erp:KDErpButton id="btn_Sure" runat="server" />
    <erp:KDErpButton id="btn_HightLevel" runat="server" />
  </form>
</body>
</html>
