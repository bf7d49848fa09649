<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.CreateSkill" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateSkill</title>
  <script type="text/javascript">
    function MsgWindow(url) { open(url); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="level" runat="server" />
    <asp:TextBox id="gradename" runat="server" />
    <script type="text/javascript"><asp:Literal id="lbscript" runat="server" /></script>
    <asp:CheckBox id="inputRepeat" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgCancel" runat="server" />
  </form>
</body>
</html>
