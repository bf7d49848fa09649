<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.PersonalInfoChange" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonalInfoChange</title>
  <script type="text/javascript">
    // 保存 posts the change (imgBtnChangePassword) with hdFlag "1" when the new password keeps the safe-password rule
    // (at least <%= _passwordLength %> characters, letters and digits: the page's "*密码必须是{0}位的字母和数字组合", 推断).
    function f_newPwd() { return document.getElementById(document.getElementById("txtPassword").disabled ? "txtMobilePassword" : "txtPassword"); }
    function f_save() {
      var pwd = f_newPwd().value, len = parseInt("<%= _passwordLength %>", 10) || 0;
      document.getElementById("hdFlag").value = pwd.length >= len && /[A-Za-z]/.test(pwd) && /\d/.test(pwd) ? "1" : "0";
      document.getElementById("hdStatus").value = "";
      __doPostBack("imgBtnChangePassword", "");
    }
    // No new password typed: asked, the account and description are saved and the password stays the old one
    // (kept by the code on the server, not in the page); hdStatus "true" tells the code so.
    function f_Confirm() {
      if (!confirm("没有输入新密码，是否保留原密码，只修改用户名和描述？")) return;
      document.getElementById("hdStatus").value = "true";
      __doPostBack("imgBtnChangePassword", "");
    }
    // The page again, its boxes empty.
    function f_redirectPersonalInfoChangePage() { location.replace(location.href); }
    // After the change: opened from the login (source=...), the code has signed the user out, so the login page; else the page again.
    function f_redirectMsgPage() { if (/[?&]source=/.test(location.search)) top.location.href = "../login.aspx"; else location.replace(location.href); }
    // 取消: from the login, out (lbCancel signs out); else the page again.
    function f_cancel() { if (/[?&]source=/.test(location.search)) __doPostBack("lbCancel", ""); else location.replace(location.href); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner2" runat="server" />
    <asp:TextBox id="txtDescription" runat="server" />
    <asp:TextBox id="txtPassword" TextMode="Password" runat="server" />
    <asp:TextBox id="txtPwdConfirm" TextMode="Password" runat="server" />
    <asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="txtPwdConfirm" ControlToCompare="txtPassword" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtAccount" />
    <asp:CompareValidator id="CompareValidator2" runat="server" ControlToValidate="txtPassword" ControlToCompare="txtPwdConfirm" />
    <asp:Literal id="ltInfo" runat="server" />
    <asp:LinkButton id="imgBtnChangePassword" runat="server" />
    <asp:LinkButton id="lbCancel" runat="server" />
    <erp:KDErpButton id="imgBtnSure" OnClientClick="f_save(); return false;" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" OnClientClick="f_cancel(); return false;" runat="server" />
    <asp:TextBox id="txtAccount" runat="server" />
    <input type="hidden" id="currentAccountName" runat="server" />
    <asp:TextBox id="txtOldPassword" TextMode="Password" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <input type="hidden" id="hdOldPwd" runat="server" />
    <input type="hidden" id="hdFlag" runat="server" />
    <asp:TextBox id="txtMobileOldPassword" TextMode="Password" runat="server" />
    <asp:TextBox id="txtMobilePassword" TextMode="Password" runat="server" />
    <asp:TextBox id="txtMobilePwdConfirm" TextMode="Password" runat="server" />
    <asp:CompareValidator id="Comparevalidator3" runat="server" ControlToValidate="txtMobilePwdConfirm" ControlToCompare="txtMobilePassword" />
    <asp:CompareValidator id="Comparevalidator4" runat="server" ControlToValidate="txtMobilePassword" ControlToCompare="txtMobilePwdConfirm" />
    <asp:Label id="labTitleDesc" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltPwdChangeInfo" runat="server" /></script>
  <!-- after the form: its script may post back (f_Confirm), and the form ends with __doPostBack -->
</body>
</html>
