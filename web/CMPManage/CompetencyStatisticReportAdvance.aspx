<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyStatisticReportAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyStatisticReportAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:TextBox id="txtCompetencyName" runat="server" />
    <input type="hidden" id="hdUnitIds" runat="server" />
    <input type="hidden" id="hdCompetencyId" runat="server" />
  </form>
</body>
</html>
