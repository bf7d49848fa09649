<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.OrganizationalManage.ModifyOrgViewProp" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifyOrgViewProp</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lblSequence" runat="server" />
    <asp:Label id="lblLevel" runat="server" />
    <asp:Label id="lblVerName" runat="server" />
    <asp:Label id="lblDesc" runat="server" />
    <asp:Label id="lblPlan" runat="server" />
    <asp:Label id="lblOwner" runat="server" />
    <asp:CheckBox id="chkDefault" runat="server" />
    <asp:CheckBox id="chkShowUnitPrincipalInfo" runat="server" />
    <asp:TextBox id="tbSequence" runat="server" />
    <asp:TextBox id="tbLevel" runat="server" />
    <asp:TextBox id="tbName" runat="server" />
    <asp:TextBox id="tbDescription" runat="server" />
    <asp:DropDownList id="ddlColor" runat="server">
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
      <asp:ListItem Value="3" />
      <asp:ListItem Value="4" />
      <asp:ListItem Value="5" />
    </asp:DropDownList>
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
