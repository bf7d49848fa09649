<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainPlanEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainPlanEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <input type="hidden" id="h_planstartdate" runat="server" />
    <kdweb:DatePicker id="dpPlanstartdate" for="h_planstartdate"></kdweb:DatePicker>
    <input type="hidden" id="h_planenddate" runat="server" />
    <kdweb:DatePicker id="dpPlanenddate" for="h_planenddate"></kdweb:DatePicker>
    <input type="hidden" id="hdUnitID" runat="server" />
    <img id="Lookup0" runat="server" />
    <asp:TextBox id="txtPlanName" runat="server" />
    <asp:RequiredFieldValidator id="PlanName_RFV" runat="server" ControlToValidate="txtPlanName" />
    <asp:TextBox id="txtBelongToDept" runat="server" />
    <asp:RequiredFieldValidator id="belongToDept_RFV" runat="server" ControlToValidate="txtBelongToDept" />
    <asp:TextBox id="txtBudget" runat="server" />
    <asp:TextBox id="txtWeight" runat="server" />
    <asp:TextBox id="txtCustomSpan" runat="server" />
    <asp:RegularExpressionValidator id="Budget_REV" runat="server" ControlToValidate="txtBudget" />
    <asp:RegularExpressionValidator id="Weight_REV" runat="server" ControlToValidate="txtWeight" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <asp:Panel id="pnSubmit" runat="server" />
    <asp:TextBox id="txtUseBudget" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
