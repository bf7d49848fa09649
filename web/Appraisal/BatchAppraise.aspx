<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.BatchAppraise" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BatchAppraise</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="inputtype" runat="server" />
    <input type="hidden" id="minscore" runat="server" />
    <input type="hidden" id="maxscore" runat="server" />
    <input type="hidden" id="objectiveweighttype" runat="server" />
    <input type="hidden" id="groupid" runat="server" />
    <input type="hidden" id="hdallowpoint" runat="server" />
    <input type="hidden" id="empId" runat="server" />
    <input type="hidden" id="hdAppraiseLevelInputMode" runat="server" />
    <input type="hidden" id="hdIsDeal" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
