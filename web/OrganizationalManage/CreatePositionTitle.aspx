<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.CreatePositionTitle" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreatePositionTitle</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidatorName" runat="server" ControlToValidate="txtName" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:DropDownList id="ddlPositionType" runat="server" />
    <asp:TextBox id="txtRequire" runat="server" />
    <asp:DropDownList id="ddlTypeName" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:DropDownList id="ddl_level" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
