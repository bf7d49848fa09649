<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.CreateProcessWizard_Finish" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateProcessWizard_Finish</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_close_1" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="Textbox1" runat="server" />
    <asp:TextBox id="Textbox2" runat="server" />
    <asp:TextBox id="Textbox3" runat="server" />
  </form>
</body>
</html>
