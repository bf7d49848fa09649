<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainPlanClassEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainPlanClassEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <input type="hidden" id="h_planstartdate" runat="server" />
    <kdweb:DatePicker id="dpPlanstartdate" for="h_planstartdate"></kdweb:DatePicker>
    <input type="hidden" id="h_planenddate" runat="server" />
    <kdweb:DatePicker id="dpPlanenddate" for="h_planenddate"></kdweb:DatePicker>
    <input type="hidden" id="hdClassId" runat="server" />
    <input type="hidden" id="hdPlanId" runat="server" />
    <input type="hidden" id="hdRefresh" runat="server" />
    <asp:TextBox id="txtPlanHours" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:RegularExpressionValidator id="PlanHours_REV" runat="server" ControlToValidate="txtPlanHours" />
    <asp:Panel id="pnSubmit" runat="server" />
    <asp:TextBox id="txtClassName" runat="server" />
    <asp:RequiredFieldValidator id="ClassName_RFV" runat="server" ControlToValidate="txtClassName" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <asp:CheckBox id="ckbContinue" runat="server" />
    <asp:Label id="lbSuccess" runat="server" />
    <asp:TextBox id="txtCost" runat="server" />
    <asp:TextBox id="txtExecTimes" runat="server" />
    <asp:RequiredFieldValidator id="Cost_RFV" runat="server" ControlToValidate="txtCost" />
    <asp:RequiredFieldValidator id="ExecTimes" runat="server" ControlToValidate="txtExecTimes" />
    <asp:RegularExpressionValidator id="Cost_REV" runat="server" ControlToValidate="txtCost" />
    <asp:RegularExpressionValidator id="ExecTimes_REV" runat="server" ControlToValidate="txtExecTimes" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
