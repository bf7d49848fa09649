<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalReport_Statistics" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalReport_Statistics</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtJobName" runat="server" />
    <input type="hidden" id="hdjobid" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <asp:TextBox id="txtActor" runat="server" />
    <input type="hidden" id="hdActorId" runat="server" />
    <asp:TextBox id="txtSortSolution" runat="server" />
    <input type="hidden" id="hdSortSolutionId" runat="server" />
    <input type="hidden" id="hdDimission" runat="server" />
  </form>
</body>
</html>
