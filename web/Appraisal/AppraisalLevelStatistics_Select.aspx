<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.AppraisalLevelStatistics_Select" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalLevelStatistics_Select</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtSolutions" runat="server" />
    <asp:TextBox id="txtUnits" runat="server" />
    <input type="hidden" id="hdSelectedSolutionIds" runat="server" />
    <input type="hidden" id="hdSelectedUnitIds" runat="server" />
  </form>
</body>
</html>
