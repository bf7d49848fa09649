<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Workflow.ProcessOverMessageCopyDrop" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessOverMessageCopyDrop</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="lbSave" runat="server" OnClientClick="opener.__doPostBack('Btn_delete', ''); window.close(); return false;" />
    <erp:KDErpButton id="imgHightLevel" runat="server" />
    <asp:Literal id="Msg" runat="server" />
  </form>
</body>
</html>
