<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.CollectCalculate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CollectCalculate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbShowText" runat="server" />
    <asp:Label id="lbMsg" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDErpButton id="imgBtnCancel2" runat="server" />
  </form>
</body>
</html>
