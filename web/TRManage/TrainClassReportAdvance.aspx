<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainClassReportAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainClassReportAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtType" runat="server" />
    <input type="hidden" id="hdTypeIds" runat="server" />
    <asp:TextBox id="txtCompetencyName" runat="server" />
    <input type="hidden" id="hdCompetencyIds" runat="server" />
  </form>
</body>
</html>
