<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.PeriodCompetencyRef" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodCompetencyRef</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbCompetency" runat="server" />
    <erp:KDXGrid id="KDXGridCompetency" runat="server" />
    <input type="hidden" id="hdCompetencyIds" runat="server" />
    <input type="hidden" id="hdActionType" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
