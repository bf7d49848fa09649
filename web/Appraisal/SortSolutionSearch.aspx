<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SortSolutionSearch" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SortSolutionSearch</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtSolutionName" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <input type="hidden" id="hdSelectedUnitCodes" runat="server" />
    <input type="hidden" id="hdRadio" runat="server" />
    <asp:TextBox id="txtSolutionPeriods" runat="server" />
    <input type="hidden" id="hdPeriodsIds" runat="server" />
  </form>
</body>
</html>
