<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.OrganizationalManage.CreateBusinessGroup" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateBusinessGroup</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:TextBox id="txtGroupname" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <input type="hidden" id="hdDate" runat="server" />
    <asp:TextBox id="txtCorp" runat="server" />
    <asp:TextBox id="txtWorkScope" runat="server" />
    <asp:TextBox id="txtDesc" runat="server" />
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:DropDownList id="ddljc" runat="server" />
    <asp:DropDownList id="ddljobs" runat="server" />
    <input type="hidden" id="hdBeginDate" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <asp:CheckBox id="PassByEndDate" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidatorBusinessGroup" runat="server" ControlToValidate="txtGroupname" />
    <asp:RequiredFieldValidator id="RequiredFieldValidatorPostion" runat="server" ControlToValidate="txtPositionName" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
