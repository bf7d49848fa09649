<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ModifyPositionTitle" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifyPositionTitle</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtRequire" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidatorName" runat="server" ControlToValidate="txtName" />
    <asp:RequiredFieldValidator id="RequiredFieldValidatorTypeName" runat="server" ControlToValidate="txtName" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:DropDownList id="ddl_category" runat="server" />
    <asp:DropDownList id="ddl_level" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
