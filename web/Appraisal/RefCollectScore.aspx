<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.RefCollectScore" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RefCollectScore</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtCollectSolution" runat="server" />
    <asp:TextBox id="txtObjectName" runat="server" />
    <input type="hidden" id="hdCollectSolutionId" runat="server" />
    <input type="hidden" id="hdObjectid" runat="server" />
    <input type="hidden" id="hdperformerType" runat="server" />
  </form>
</body>
</html>
