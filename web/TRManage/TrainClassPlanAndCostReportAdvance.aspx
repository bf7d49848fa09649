<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainClassPlanAndCostReportAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainClassPlanAndCostReportAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtOrgUnit" runat="server" />
    <input type="hidden" id="hdAttendMode" runat="server" />
    <input type="hidden" id="hdDisplayMode" runat="server" />
    <input type="hidden" id="hdUnitIDs" runat="server" />
    <input type="hidden" id="hdUnitCodes" runat="server" />
    <input type="hidden" id="hdIncludeEmpType" runat="server" />
    <input type="hidden" id="valid_from" runat="server" />
    <input type="hidden" id="valid_to" runat="server" />
  </form>
</body>
</html>
