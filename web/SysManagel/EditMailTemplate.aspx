<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManagel.EditMailTemplate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EditMailTemplate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnSubmit" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <asp:LinkButton id="lnkbtnSave" runat="server" />
    <asp:TextBox id="txtUpdateSubject" runat="server" />
    <asp:TextBox id="txtNewSubject" runat="server" />
    <asp:TextBox id="txtNewBody" runat="server" />
    <asp:TextBox id="txtUpdateBody" runat="server" />
  </form>
</body>
</html>
