<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveReportHighLevel" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveReportHighLevel</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPeriodName" runat="server" />
    <asp:TextBox id="txtGatherPeriodName" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <input type="hidden" id="hdGatherPeriodId" runat="server" />
    <input type="hidden" id="hdradio" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
  </form>
</body>
</html>
