<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.TestMessageSend" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TestMessageSend</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <input type="hidden" id="hdRecipientId" runat="server" />
    <asp:TextBox id="txtRecipient" runat="server" />
    <asp:LinkButton id="send" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
