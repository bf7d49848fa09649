<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.EmployeeEvaluationHistory" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeEvaluationHistory</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Panel id="lblUnit" runat="server" />
    <asp:Panel id="lblEmp" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
  </form>
</body>
</html>
