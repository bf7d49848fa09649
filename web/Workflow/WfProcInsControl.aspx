<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcInsControl" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcInsControl</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lblProcName" runat="server" />
    <asp:Label id="lblCurrentState" runat="server" />
    <asp:Label id="lblCreatetime" runat="server" />
    <asp:Label id="lblCompleteTime" runat="server" />
    <erp:KDTextBox id="txtProcName" runat="server" />
    <erp:KDTextBox id="txtCreateTime" runat="server" />
    <erp:KDTextBox id="txtCompleteTime" runat="server" />
    <erp:KDTextBox id="txtCurrentState" runat="server" />
    <asp:Label id="lblInitiatorName" runat="server" />
    <erp:KDTextBox id="txtInitiatorName" runat="server" />
    <erp:KDToolBar id="KDToolBar" runat="server" />
  </form>
</body>
</html>
