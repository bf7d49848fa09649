<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Workflow.ExpressionEditFrame" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ExpressionEditFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="tvwRefObject" runat="server" />
    <kd:KDTreeView id="tvwFunction" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="HiddenFormula" runat="server" />
    <input type="hidden" id="hdNameIDXml" runat="server" />
  </form>
</body>
</html>
