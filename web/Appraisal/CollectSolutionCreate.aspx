<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.CollectSolutionCreate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CollectSolutionCreate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <asp:TextBox id="txtCompanyName" runat="server" />
    <input type="hidden" id="company_id" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:RequiredFieldValidator id="rfvName" runat="server" ControlToValidate="txtName" />
    <asp:RequiredFieldValidator id="rfvCompany" runat="server" ControlToValidate="txtCompanyName" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Label id="lblUnitTitle" runat="server" />
    <asp:Panel id="pnlPeriod" runat="server" />
    <asp:TextBox id="txtPeriod" runat="server" />
    <input type="hidden" id="hdPeriodEndDate" runat="server" />
    <input type="hidden" id="hdPeriodStartDate" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
  </form>
</body>
</html>
