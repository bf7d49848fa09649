<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ModifyPositionDescSkill" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifyPositionDescSkill</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:TextBox id="lbskillname" runat="server" />
    <asp:DropDownList id="txtImportance" runat="server">
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
      <asp:ListItem Value="3" />
      <asp:ListItem Value="4" />
      <asp:ListItem Value="5" />
    </asp:DropDownList>
    <asp:DropDownList id="txtLevel" runat="server">
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
      <asp:ListItem Value="3" />
      <asp:ListItem Value="4" />
      <asp:ListItem Value="5" />
    </asp:DropDownList>
    <erp:KDErpButton id="imgBtnModify" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="lbskillname" />
    <asp:CheckBox id="cbContinue" runat="server" />
    <asp:DropDownList id="skillCategory" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
