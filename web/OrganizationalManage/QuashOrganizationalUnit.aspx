<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.QuashOrganizationalUnit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuashOrganizationalUnit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbQuashMsg" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
