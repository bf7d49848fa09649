<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.BatchAppraisalHelp" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BatchAppraisalHelp</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_close" runat="server" />
  </form>
</body>
</html>
