<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfObjectEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfObjectEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDTextBox id="tbCode" runat="server" />
    <erp:KDTextBox id="tbName" runat="server" />
    <erp:KDTextBox id="tbAlias" runat="server" />
    <erp:KDTextBox id="tbTable" runat="server" />
    <erp:KDTextBox id="tbAssembly" runat="server" />
    <erp:KDTextBox id="tbClass" runat="server" />
    <erp:KDErpButton id="btOK" runat="server" />
    <asp:CheckBox id="chkContinue" runat="server" />
    <erp:KDErpButton id="btCancel" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
  </form>
</body>
</html>
