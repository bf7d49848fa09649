<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.CreateSkillCategory" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateSkillCategory</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure_1" runat="server" OnClientClick="__doPostBack('LinkButton1', ''); return false;" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:TextBox id="txtSkillName" runat="server" />
    <script type="text/javascript"><asp:Literal id="lbscript" runat="server" /></script>
    <asp:TextBox id="txtGradeName" runat="server" />
    <asp:LinkButton id="LinkButton1" runat="server" />
    <asp:CheckBox id="inputRepeat" runat="server" />
    <asp:Label id="message" runat="server" />
  </form>
</body>
</html>
