<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.ATSFlows.WfATSOverTime" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfATSOverTime</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdBeginDate" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <input type="hidden" id="hdIsSubmit" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="btnOK" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgCancel" runat="server" />
  </form>
</body>
</html>
