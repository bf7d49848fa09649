<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.ConfigureItemSchemeEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ConfigureItemSchemeEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure_1" runat="server" OnClientClick="__doPostBack('lbnSave', ''); return false;" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:LinkButton id="lbnSave" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtValue" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
  </form>
</body>
</html>
