<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MyPlanInterval" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanInterval</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:TextBox id="txtModifyPositionName" runat="server" />
    <asp:DropDownList id="ddlInterval" runat="server" />
    <input type="hidden" id="hdModifyDate" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbSure" runat="server" />
  </form>
</body>
</html>
