<%@ Page Language="C#" Inherits="HSWebUI.HumanManage.ContractRenewal_Batch" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractRenewal_Batch</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDUpDown id="kudTimeLength" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
  </form>
</body>
</html>
