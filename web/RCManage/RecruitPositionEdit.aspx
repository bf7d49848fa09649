<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitPositionEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitPositionEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <input type="hidden" id="h_validdate" runat="server" />
    <kdweb:DatePicker id="dpValiddate" for="h_validdate"></kdweb:DatePicker>
    <input type="hidden" id="hdUnitID" runat="server" />
    <input type="hidden" id="hdEntityID" runat="server" />
    <input type="hidden" id="hdNewPositionID" runat="server" />
    <input type="hidden" id="hdPlanId" runat="server" />
    <input type="hidden" id="hdActivityId" runat="server" />
    <input type="hidden" id="hdSelectRange" runat="server" />
    <input type="hidden" id="hdRefresh" runat="server" />
    <img id="lookup1" runat="server" />
    <img id="lookup2" runat="server" />
    <asp:TextBox id="txtDept" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    <asp:RequiredFieldValidator id="Dept_RFV" runat="server" ControlToValidate="txtDept" />
    <asp:RequiredFieldValidator id="pos_RFV" runat="server" ControlToValidate="txtPosition" />
    <asp:DropDownList id="ddlRecruitUnitType" runat="server" />
    <asp:TextBox id="txtWorkArea" runat="server" />
    <asp:TextBox id="txtReqNumber" runat="server" />
    <asp:RequiredFieldValidator id="reqNumber_RFV" runat="server" ControlToValidate="txtReqNumber" />
    <asp:RegularExpressionValidator id="reqNumber_REV" runat="server" ControlToValidate="txtReqNumber" />
    <asp:TextBox id="txtTempReqNumber" runat="server" />
    <asp:RequiredFieldValidator id="tempReqNumber_RFV" runat="server" ControlToValidate="txtTempReqNumber" />
    <asp:RegularExpressionValidator id="tempReqNumber_REV" runat="server" ControlToValidate="txtTempReqNumber" />
    <asp:TextBox id="txtPositionDesc" runat="server" />
    <asp:TextBox id="txtPositionDuty" runat="server" />
    <asp:CheckBox id="continus_add" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:Label id="lbSuccess" runat="server" />
    <asp:Panel id="pnSubmit" runat="server" />
  </form>
</body>
</html>
