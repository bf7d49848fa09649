<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.CreateProcessWizard_Step5" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateProcessWizard_Step5</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Repeater id="variableRepeater" runat="server">
      <ItemTemplate><div><%# Eval("Name") %></div></ItemTemplate>
    </asp:Repeater>
    <erp:KDErpButton id="btnPre" runat="server" />
    <erp:KDErpButton id="btnNext" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
  </form>
</body>
</html>
