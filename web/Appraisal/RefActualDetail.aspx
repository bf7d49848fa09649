<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.RefActualDetail" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RefActualDetail</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtObjectName" runat="server" />
    <input type="hidden" id="hdObjectid" runat="server" />
    <asp:TextBox id="txtActualPeriod" runat="server" />
    <asp:TextBox id="txtBusiType" runat="server" />
    <input type="hidden" id="hdActualPeriod" runat="server" />
    <input type="hidden" id="hdBusi" runat="server" />
  </form>
</body>
</html>
