<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.PlanManagementSheet" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PlanManagementSheet</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDTabStrip id="KDTabStrip1" runat="server" />
  </form>
</body>
</html>
