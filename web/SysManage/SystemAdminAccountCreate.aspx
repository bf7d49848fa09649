<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SystemAdminAccountCreate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemAdminAccountCreate</title>
  <script type="text/javascript">
    // Before 确定 posts: hdFlag "1" when the password keeps the safe-password rule (at least <%= _passwordLength %> characters,
    // letters and digits, 推断 as on UserChangePassword).
    function f_setFlag() {
      var pwd = document.getElementById("txtpwd").value, len = parseInt("<%= _passwordLength %>", 10) || 0;
      document.getElementById("hdFlag").value = pwd.length >= len && /[A-Za-z]/.test(pwd) && /\d/.test(pwd) ? "1" : "0";
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:TextBox id="txtUser" runat="server" />
    <asp:TextBox id="txtDescription" runat="server" />
    <asp:TextBox id="txtpwd" TextMode="Password" runat="server" />
    <asp:TextBox id="txtcpwd" TextMode="Password" runat="server" />
    <asp:TextBox id="txtRange" runat="server" />
    <a href="#" onclick="window.open('selectcompanytree.aspx'); return false;">选择</a>
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtUser" />
    <asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="txtcpwd" ControlToCompare="txtpwd" />
    <erp:KDErpButton id="imgBtnSure" OnClientClick="f_setFlag();" runat="server" />
    <input type="hidden" id="hdRangeID" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtRange" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdFlag" runat="server" />
    <asp:CheckBox id="chkIsStop" runat="server" />
    <asp:CheckBox id="chkFrenquency" runat="server" />
    <asp:TextBox id="txtFrenquencyValue" runat="server" />
    <asp:DropDownList id="dropDownFrency" runat="server" />
    <asp:CheckBox id="chkIsAllowLoginAfterExpired" runat="server" />
    <asp:RangeValidator id="rvFrenquencyValue" runat="server" ControlToValidate="txtFrenquencyValue" MinimumValue="1" MaximumValue="2147483647" Type="Integer" />
  </form>
</body>
</html>
