<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Workflow.CreateServiceVariant" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateServiceVariant</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_save" runat="server" OnClientClick="__doPostBack('lbSave', ''); return false;" />
    <erp:KDErpButton id="btn_close" runat="server" OnClientClick="window.close(); return false;" />
    <asp:DropDownList id="drpVariant" runat="server">
      <asp:ListItem Value="13" />
      <asp:ListItem Value="14" />
      <asp:ListItem Value="15" />
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
      <asp:ListItem Value="3" />
      <asp:ListItem Value="5" />
    </asp:DropDownList>
    <asp:TextBox id="VariantName" runat="server" />
    <asp:TextBox id="DefaultValue" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:CheckBox id="checked_flag" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="VariantName" />
    <input type="hidden" id="hdStatus" runat="server" />
  </form>
</body>
</html>
