<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.RefSortSolutionFormula" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RefSortSolutionFormula</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtGatherPeriodName" runat="server" />
    <input type="hidden" id="hdGatherPeriodId" runat="server" />
    <asp:TextBox id="txtSortSolution" runat="server" />
    <asp:TextBox id="txtObjectName" runat="server" />
    <input type="hidden" id="hdSortSolutionId" runat="server" />
    <input type="hidden" id="hdObjectid" runat="server" />
    <input type="hidden" id="hdperformerType" runat="server" />
  </form>
</body>
</html>
