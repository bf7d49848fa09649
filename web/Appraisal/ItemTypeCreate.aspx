<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.ItemTypeCreate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ItemTypeCreate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure_1" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <asp:LinkButton id="lknSave" runat="server" />
  </form>
</body>
</html>
