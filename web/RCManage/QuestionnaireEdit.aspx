<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.QuestionnaireEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnaireEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:TextBox id="qname" runat="server" />
    <asp:TextBox id="qunitname" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <input type="hidden" id="unitid" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
