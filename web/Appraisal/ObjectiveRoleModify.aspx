<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.ObjectiveRoleModify" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveRoleModify</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnCancel" runat="server" />
    <erp:KDErpButton id="btnOk" runat="server" />
    <asp:TextBox id="txtSchemeName" runat="server" />
  </form>
</body>
</html>
