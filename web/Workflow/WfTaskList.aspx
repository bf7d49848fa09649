<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfTaskList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfTaskList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lblName" runat="server" />
    <asp:Label id="lblType" runat="server" />
    <asp:Label id="lblOperate" runat="server" />
    <erp:KDTextBox id="KDTextName" runat="server" />
    <erp:KDTextBox id="KDTextType" runat="server" />
    <erp:KDTextBox id="KDTextOperate" runat="server" />
    <erp:KDTextBox id="KDTextURL" runat="server" />
    <asp:Label id="lblUrl" runat="server" />
    <asp:Label id="lblParaList" runat="server" />
    <erp:KDXGrid id="grid" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
  </form>
</body>
</html>
