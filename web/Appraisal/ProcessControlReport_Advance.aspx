<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ProcessControlReport_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessControlReport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdradio" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <asp:TextBox id="txtGatherPeriodName" runat="server" />
    <input type="hidden" id="hdGatherPeriodId" runat="server" />
    <asp:TextBox id="txtSolution" runat="server" />
    <input type="hidden" id="hdSolutionId" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <asp:TextBox id="txtPerformer" runat="server" />
    <input type="hidden" id="hdperiodId" runat="server" />
    <input type="hidden" id="hdPerformerId" runat="server" />
    <asp:TextBox id="txtPerformerOrgUnit" runat="server" />
    <input type="hidden" id="hdPerformerOrgUnitId" runat="server" />
  </form>
</body>
</html>
