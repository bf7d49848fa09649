<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalResultOrgUnitReport_Static" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResultOrgUnitReport_Static</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUnitRangeName" runat="server" />
    <input type="hidden" id="hdUnitRangeId" runat="server" />
    <asp:TextBox id="txtActor" runat="server" />
    <input type="hidden" id="hdActorId" runat="server" />
  </form>
</body>
</html>
