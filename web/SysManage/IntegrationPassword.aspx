<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.IntegrationPassword" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>IntegrationPassword</title>
  <script type="text/javascript">
    // The password typed is not the integration user's (推断 text).
    function f_showError() { alert("集成密码不正确，请重新输入！"); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPassword" runat="server" />
    <asp:TextBox id="txtNewPassword" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="imgBtnSave" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
  </form>
</body>
</html>
