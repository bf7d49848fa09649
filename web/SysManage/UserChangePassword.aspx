<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.UserChangePassword" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserChangePassword</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:TextBox id="txtcpwd" runat="server" />
    <asp:TextBox id="txtpwd" runat="server" />
    <erp:KDErpButton id="imgBtnSave" runat="server" />
    <asp:TextBox id="txtMobilePassword" runat="server" />
    <asp:TextBox id="txtMobilePwdConfirm" runat="server" />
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
