<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.UserModify" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserModify</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUser" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtUser" />
    <asp:TextBox id="txtDescription" runat="server" />
    <erp:KDErpButton id="imgBtnSave" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:CheckBox id="Checkbox1" runat="server" />
    <asp:CheckBox id="Checkbox2" runat="server" />
    <asp:TextBox id="txFrenquencyValue" runat="server" />
    <asp:DropDownList id="dropDownFrency" runat="server" />
    <asp:TextBox id="txtupwd" runat="server" />
    <asp:RangeValidator id="Rangevalidator1" runat="server" ControlToValidate="txFrenquencyValue" MinimumValue="1" MaximumValue="2147483647" Type="Integer" />
    <asp:CheckBox id="Checkbox3" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:RadioButton id="rdbAccountLogin" runat="server" GroupName="LoginType" />
    <asp:RadioButton id="rdbMobileLogin" runat="server" GroupName="LoginType" />
    <asp:Label id="lblPassword" runat="server" />
    <asp:Label id="lblPasswordConfirm" runat="server" />
    <asp:TextBox id="txtPassWord" runat="server" />
    <asp:TextBox id="txtPasswordConfirm" runat="server" />
    <asp:CheckBox id="chkContinue" runat="server" />
    <asp:CompareValidator id="vcpPwd" runat="server" ControlToValidate="txtPasswordConfirm" ControlToCompare="txtPassWord" />
    <asp:CompareValidator id="vcpPwdReq" runat="server" ControlToValidate="txtPassWord" ControlToCompare="txtPasswordConfirm" />
    <asp:CheckBox id="chkIsAllowLoginAfterExpired" runat="server" />
  </form>
</body>
</html>
