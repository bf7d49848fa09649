<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Public.APDialogInfo" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APDialogInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnOK" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
  </form>
</body>
</html>
