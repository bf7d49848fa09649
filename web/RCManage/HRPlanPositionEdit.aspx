<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.HRPlanPositionEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HRPlanPositionEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:TextBox id="TxtPosition" runat="server" />
    <asp:TextBox id="AppDept" runat="server" />
    <asp:RequiredFieldValidator id="Position_RFV" runat="server" ControlToValidate="TxtPosition" />
    <asp:TextBox id="NeedingPersonNumber" runat="server" />
    <asp:RequiredFieldValidator id="Number_RFV" runat="server" ControlToValidate="NeedingPersonNumber" />
    <asp:RegularExpressionValidator id="Number_REV" runat="server" ControlToValidate="NeedingPersonNumber" />
    <asp:TextBox id="TxtEmp" runat="server" />
    <asp:RequiredFieldValidator id="EmpNumber_RFV" runat="server" ControlToValidate="TxtEmp" />
    <asp:RegularExpressionValidator id="EmpNumber_REV" runat="server" ControlToValidate="TxtEmp" />
    <asp:TextBox id="TxtTempEmp" runat="server" />
    <asp:RequiredFieldValidator id="TempEmpNumber_RFV" runat="server" ControlToValidate="TxtTempEmp" />
    <asp:RegularExpressionValidator id="TempEmpNumber_REV" runat="server" ControlToValidate="TxtTempEmp" />
    <asp:TextBox id="Reason" runat="server" />
    <asp:TextBox id="PositionDescription" runat="server" />
    <asp:CheckBox id="ContinuChk" runat="server" />
    <asp:Label id="Status" runat="server" />
    <erp:KDErpButton id="BtnOk" runat="server" />
    <asp:DropDownList id="RequirementType" AutoPostBack="true" runat="server" />
    <asp:Label id="PosInfo" runat="server" />
    <asp:LinkButton id="LbRefresh" runat="server" />
    <img id="LookUp" runat="server" />
    <img id="LookUp2" runat="server" />
    <input type="hidden" id="HiddenDate" runat="server" />
    <kdweb:DatePicker id="dpHiddenDate" for="HiddenDate"></kdweb:DatePicker>
    <input type="hidden" id="HiddenPositionID" runat="server" />
    <input type="hidden" id="Hiddenappdeptid" runat="server" />
    <input type="hidden" id="planid" runat="server" />
    <input type="hidden" id="rangeCodes" runat="server" />
    <input type="hidden" id="_pid" runat="server" />
    <input type="hidden" id="hdConfirmFlag" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:CheckBox id="IsPrincipalPosition" runat="server" />
    <asp:Label id="txtPositionSetting" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
