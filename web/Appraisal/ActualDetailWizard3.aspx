<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualDetailWizard3" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualDetailWizard3</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <erp:KDErpButton id="ImageNext" runat="server" />
    <asp:LinkButton id="lbsubmit" runat="server" />
    <asp:Repeater id="DocumentColumnRepeater" runat="server" />
    <asp:Repeater id="DictionaryColumnRepeater" runat="server" />
    <asp:Repeater id="DefaultRepeater" runat="server" />
    <span id="message" runat="server"></span>
    <input type="hidden" id="examType" runat="server" />
  </form>
</body>
</html>
