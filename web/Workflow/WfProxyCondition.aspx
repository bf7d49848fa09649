<%@ Page Language="C#" Inherits="Kingdee.Erp.Base.Workflow.workflow.WfProxyCondition" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProxyCondition</title>
</head>
<body>
  <form id="form1" runat="server">
    <input type="hidden" id="hdPlan" runat="server" />
    <input type="hidden" id="hdStart" runat="server" />
    <input type="hidden" id="hdStop" runat="server" />
    <input type="hidden" id="hdFail" runat="server" />
    <asp:TextBox id="txtAgent" runat="server" />
    <asp:HiddenField id="hdAgentID" runat="server" />
    <asp:TextBox id="txtPrincipal" runat="server" />
    <asp:HiddenField id="hdPrincipalID" runat="server" />
    <input type="hidden" id="hdIsAdmin" runat="server" />
    <input type="hidden" id="hdAgent" runat="server" />
    <input type="hidden" id="hdPrincipal" runat="server" />
  </form>
</body>
</html>
