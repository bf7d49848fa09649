<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodReset" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodReset</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:Label id="lbShowText" runat="server" />
    <input type="hidden" id="hdNowDate" runat="server" />
    <input type="hidden" id="gatherPeriodID" runat="server" />
    <input type="hidden" id="operate_from" runat="server" />
    <input type="hidden" id="operate_to" runat="server" />
  </form>
</body>
</html>
