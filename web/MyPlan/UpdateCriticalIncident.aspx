<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.UpdateCriticalIncident" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UpdateCriticalIncident</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_update" runat="server" OnClientClick="__doPostBack('lbUpdate', ''); return false;" />
    <erp:KDErpButton id="btn_close" runat="server" />
    <asp:Label id="employeeName" runat="server" />
    <asp:Label id="timeGenerated" runat="server" />
    <asp:TextBox id="txt_Content" runat="server" />
    <asp:TextBox id="txt_Type" runat="server" />
    <asp:TextBox id="txt_Score" runat="server" />
    <asp:LinkButton id="lbUpdate" runat="server" />
    <input type="hidden" id="employeeID" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
