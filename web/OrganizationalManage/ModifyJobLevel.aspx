<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ModifyJobLevel" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifyJobLevel</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:DropDownList id="ddlJobGrade" runat="server" />
    <asp:TextBox id="txtJobLevel" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:RequiredFieldValidator id="rfvJobLevel" runat="server" ControlToValidate="txtJobLevel" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
