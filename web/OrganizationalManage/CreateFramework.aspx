<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.CreateFramework" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateFramework</title>
  <script type="text/javascript">
    function MsgWindow(url) { open(url); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:TextBox id="txtFramework" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtFramework" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
