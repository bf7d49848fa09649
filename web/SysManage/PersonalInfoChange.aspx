<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.PersonalInfoChange" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonalInfoChange</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner2" runat="server" />
    <asp:TextBox id="txtDescription" runat="server" />
    <asp:TextBox id="txtPassword" runat="server" />
    <asp:TextBox id="txtPwdConfirm" runat="server" />
    <asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="txtPwdConfirm" ControlToCompare="txtPassword" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtAccount" />
    <asp:CompareValidator id="CompareValidator2" runat="server" ControlToValidate="txtPassword" ControlToCompare="txtPwdConfirm" />
    <script type="text/javascript"><asp:Literal id="ltPwdChangeInfo" runat="server" /></script>
    <asp:Literal id="ltInfo" runat="server" />
    <asp:LinkButton id="imgBtnChangePassword" runat="server" />
    <asp:LinkButton id="lbCancel" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:TextBox id="txtAccount" runat="server" />
    <input type="hidden" id="currentAccountName" runat="server" />
    <asp:TextBox id="txtOldPassword" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <input type="hidden" id="hdOldPwd" runat="server" />
    <input type="hidden" id="hdFlag" runat="server" />
    <asp:TextBox id="txtMobileOldPassword" runat="server" />
    <asp:TextBox id="txtMobilePassword" runat="server" />
    <asp:TextBox id="txtMobilePwdConfirm" runat="server" />
    <asp:CompareValidator id="Comparevalidator3" runat="server" ControlToValidate="txtMobilePwdConfirm" ControlToCompare="txtMobilePassword" />
    <asp:CompareValidator id="Comparevalidator4" runat="server" ControlToValidate="txtMobilePassword" ControlToCompare="txtMobilePwdConfirm" />
    <asp:Label id="labTitleDesc" runat="server" />
  </form>
</body>
</html>
