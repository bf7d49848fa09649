<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDescAddSkill" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescAddSkill</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:ListBox id="lbskilllist" runat="server" />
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
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Literal id="lterrmsg" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:DropDownList id="ddlSkillCategory" runat="server" AutoPostBack="true" />
  </form>
</body>
</html>
