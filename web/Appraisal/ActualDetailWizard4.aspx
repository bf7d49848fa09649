<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualDetailWizard4" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualDetailWizard4</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtStatus" runat="server" />
    <span id="message" runat="server"></span>
    <erp:KDErpButton id="ImageNext" runat="server" />
  </form>
</body>
</html>
