<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.CMPManage.RuleSchemeEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RuleSchemeEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:TextBox id="txtSchemeName" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <erp:KDXGrid id="KDXGrid1" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Label id="lblStatus" runat="server" />
  </form>
</body>
</html>
