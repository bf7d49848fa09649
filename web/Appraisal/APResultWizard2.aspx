<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.APResultWizard2" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APResultWizard2</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <erp:KDErpButton id="ImageNext" runat="server" />
    <asp:DropDownList id="ddlEmployeeCode" runat="server" />
    <asp:DropDownList id="ddlPeriodID" runat="server" />
    <span id="message" runat="server"></span>
    <input type="hidden" id="examType" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
  </form>
</body>
</html>
