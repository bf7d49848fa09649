<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalScorePersonalReport_Select" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalScorePersonalReport_Select</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdUnitID" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <asp:TextBox id="txtPerformerName" runat="server" />
    <input type="hidden" id="hdPeriodID" runat="server" />
    <input type="hidden" id="hdPerformerID" runat="server" />
    <asp:TextBox id="txtAppraisalObjectiveName" runat="server" />
    <input type="hidden" id="hdAppraisalObjective" runat="server" />
  </form>
</body>
</html>
