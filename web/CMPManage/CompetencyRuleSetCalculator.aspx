<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyRuleSetCalculator" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyRuleSetCalculator</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="drpLevelItems" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbSave" runat="server" />
    <erp:KDErpButton id="btnOk" runat="server" OnClientClick="__doPostBack('lbSave', ''); return false;" />
    <erp:KDErpButton id="btnCancel" runat="server" />
  </form>
</body>
</html>
