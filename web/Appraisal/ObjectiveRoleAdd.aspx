<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.ObjectiveRoleAdd" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveRoleAdd</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <erp:KDErpButton id="btnPre" runat="server" />
  </form>
</body>
</html>
