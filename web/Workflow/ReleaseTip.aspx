<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.ReleaseTip" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReleaseTip</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnStart" runat="server" />
    <erp:KDErpButton id="btnExit" runat="server" />
    <erp:KDTextBox id="txtInfor" runat="server" />
  </form>
</body>
</html>
