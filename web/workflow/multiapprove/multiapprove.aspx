<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.MultiApproveForm" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MultiApproveForm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <div><%= Status %></div>
    <asp:RadioButtonList id="rbOpinion" runat="server">
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
      <asp:ListItem Value="-1" />
      <asp:ListItem Value="0" />
    </asp:RadioButtonList>
    <asp:TextBox id="taCause" runat="server" TextMode="MultiLine" />
    <input type="hidden" id="hdSourceID" runat="server" />
    <input type="hidden" id="hdAttachType" runat="server" />
    <erp:KDErpButton id="btnApprove" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <iframe name="bill" src="<%= _url %>"></iframe>
  </form>
</body>
</html>
