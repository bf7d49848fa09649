<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyExamMaintain" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyExamMaintain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtUrl" runat="server" />
    <asp:TextBox id="txtDesp" runat="server" />
    <erp:KDErpButton id="btnSure" runat="server" OnClientClick="__doPostBack('lknSave', ''); return false;" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <asp:LinkButton id="lknSave" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
