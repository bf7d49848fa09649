<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.SystemSettingPwdCtrl" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettingPwdCtrl</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:CheckBox id="ckSecurityCtrl" runat="server" />
    <asp:TextBox id="txtSecurityCtrl" runat="server" />
    <asp:CheckBox id="ckPasswordPeriod" runat="server" />
    <asp:TextBox id="txtPwdPeriod" runat="server" />
    <asp:DropDownList id="dropDownFrency" runat="server" />
    <input type="radio" id="GenPWDMethod_1" name="GenPWDMethod" runat="server" />
    <input type="radio" id="GenPWDMethod_2" name="GenPWDMethod" runat="server" />
    <input type="checkbox" id="chkMailPassword" runat="server" />
    <a href="../SysManagel/EditMailTemplate.aspx" target="_blank">邮件模板</a>
    <input type="checkbox" id="chkMustEditWhenFirstLogin" runat="server" />
    <input type="checkbox" id="chkLockWhenHack" runat="server" />
    <input type="checkbox" id="chkResumeByTime" runat="server" />
    <input type="text" id="txtPassword" runat="server" />
    <input type="text" id="txtLockCondition" runat="server" />
    <asp:DropDownList id="ddlLockCondition" runat="server" />
    <input type="text" id="txtLockErrorCount" runat="server" />
    <input type="text" id="txtResumeCondition" runat="server" />
    <asp:DropDownList id="ddlResumeCondition" runat="server" />
    <input type="hidden" id="stateMailPassword" runat="server" />
    <input type="hidden" id="forceMailPassword" runat="server" />
    <asp:CheckBox id="chkPWDNormal" runat="server" />
    <asp:CheckBox id="chkPWDRandom" runat="server" />
    <asp:LinkButton id="lbsave" runat="server" />
    <input type="checkbox" id="chkEnablePWDExpiry" runat="server" />
    <input type="checkbox" id="chkPWDExpiryAlertNum" runat="server" />
    <input type="checkbox" id="chkIsAllowLoginAfterExpired" runat="server" />
    <asp:DropDownList id="ddlPWDExpiryPeriodUnit" runat="server" />
    <input type="text" id="txtPWDExpiryAlertNum" runat="server" />
    <input type="text" id="txtPWDExpiryNum" runat="server" />
  </form>
</body>
</html>
