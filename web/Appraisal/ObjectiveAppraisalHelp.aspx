<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveAppraisalHelp" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveAppraisalHelp</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_close_1" runat="server" />
  </form>
</body>
</html>
