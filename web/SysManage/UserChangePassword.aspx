<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.UserChangePassword" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserChangePassword</title>
  <script type="text/javascript">
    // Before 保存 posts: hdFlag "1" when the new password keeps the safe-password rule (at least <%= _passwordLength %>
    // characters, letters and digits, 推断 from the rule's "*密码必须是{0}位的字母和数字组合").
    function f_setFlag() {
      var box = document.getElementById("txtpwd"), pwd = (box.disabled ? document.getElementById("txtMobilePassword") : box).value;
      var len = parseInt("<%= _passwordLength %>", 10) || 0;
      document.getElementById("hdFlag").value = pwd.length >= len && /[A-Za-z]/.test(pwd) && /\d/.test(pwd) ? "1" : "0";
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" OnClientClick="window.close(); return false;" runat="server" />
    <asp:TextBox id="txtcpwd" TextMode="Password" runat="server" />
    <asp:TextBox id="txtpwd" TextMode="Password" runat="server" />
    <erp:KDErpButton id="imgBtnSave" OnClientClick="f_setFlag();" runat="server" />
    <asp:TextBox id="txtMobilePassword" TextMode="Password" runat="server" />
    <asp:TextBox id="txtMobilePwdConfirm" TextMode="Password" runat="server" />
    <asp:Label id="lblPWD" runat="server" />
    <asp:Label id="lblComfirmPWD" runat="server" />
    <asp:Label id="lblMobilePWD" runat="server" />
    <asp:Label id="lblMobileComfirmPWD" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdFlag" runat="server" />
    <asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="txtcpwd" ControlToCompare="txtpwd" />
    <asp:CompareValidator id="CompareValidator2" runat="server" ControlToValidate="txtpwd" ControlToCompare="txtcpwd" />
    <asp:CompareValidator id="CompareValidator3" runat="server" ControlToValidate="txtMobilePwdConfirm" ControlToCompare="txtMobilePassword" />
    <asp:CompareValidator id="CompareValidator4" runat="server" ControlToValidate="txtMobilePassword" ControlToCompare="txtMobilePwdConfirm" />
  </form>
</body>
</html>
