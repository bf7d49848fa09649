<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveChildCreate" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveChildCreate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPerformer" runat="server" />
    <asp:TextBox id="txtCreator" runat="server" />
    <asp:TextBox id="txtPerformerPosition" runat="server" />
    <asp:TextBox id="txtCreatorPosition" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <asp:TextBox id="txtSolution" runat="server" />
    <asp:TextBox id="txtPeriod" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
    <input type="hidden" id="hdSpreadHiddenCol" runat="server" />
  </form>
</body>
</html>
