<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitPlanEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitPlanEdit</title>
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
    <input type="hidden" id="hdPrincipalDeptID" runat="server" />
    <input type="hidden" id="hdPrincipalDeptCode" runat="server" />
    <input type="hidden" id="hdPrincipalID" runat="server" />
    <img id="Lookup0" runat="server" />
    <img id="Lookup1" runat="server" />
    <img id="Lookup2" runat="server" />
    <asp:TextBox id="txtPlanName" runat="server" />
    <asp:TextBox id="txtBelongToDept" runat="server" />
    <asp:TextBox id="txtCoverArea" runat="server" />
    <asp:TextBox id="txtExecuteDept" runat="server" />
    <asp:TextBox id="txtBudget" runat="server" />
    <asp:TextBox id="txtExecutePerson" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <asp:RequiredFieldValidator id="PlanName_RFV" runat="server" ControlToValidate="txtPlanName" />
    <asp:RequiredFieldValidator id="exeDept_RFV" runat="server" ControlToValidate="txtExecuteDept" />
    <asp:RequiredFieldValidator id="exePerson_RFV" runat="server" ControlToValidate="txtExecutePerson" />
    <asp:RequiredFieldValidator id="belongToDept_RFV" runat="server" ControlToValidate="txtBelongToDept" />
    <asp:RegularExpressionValidator id="budget_REV" runat="server" ControlToValidate="txtBudget" />
    <asp:Panel id="pnSubmit" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
