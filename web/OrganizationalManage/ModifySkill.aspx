<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ModifySkill" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifySkill</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtSkillName" runat="server" />
    <asp:Literal id="lbscript" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
  </form>
</body>
</html>
