<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.workflow.WfApproveOptionRightEdit" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfApproveOptionRightEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
    <input type="hidden" id="hdProcessDefXml" runat="server" />
    <input type="hidden" id="hdRelationId" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
  </form>
</body>
</html>
