<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.OrgViewProp" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>OrgViewProp</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure_1" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:Label id="Label2" runat="server" />
    <asp:Label id="Label3" runat="server" />
    <asp:TextBox id="tbLevel" runat="server" />
    <asp:TextBox id="tbName" runat="server" />
    <asp:TextBox id="tbDescription" runat="server" />
    <asp:Label id="Label4" runat="server" />
    <asp:DropDownList id="ddlColor" runat="server">
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
      <asp:ListItem Value="3" />
      <asp:ListItem Value="4" />
      <asp:ListItem Value="5" />
    </asp:DropDownList>
    <asp:Label id="Label1" runat="server" />
    <asp:Label id="lblNumber" runat="server" />
    <asp:CheckBox id="IsShowUnitPrincipalInfo" runat="server" />
    <asp:TextBox id="tbNumber" runat="server" />
  </form>
</body>
</html>
