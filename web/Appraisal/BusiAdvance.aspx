<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.BusiAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BusiAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtBusiTypeName" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <input type="hidden" id="hdSelectedUnitIds" runat="server" />
    <asp:CheckBox id="cbxOpen" runat="server" />
    <asp:CheckBox id="cbxClose" runat="server" />
    <input type="hidden" id="hdRadio" runat="server" />
    <asp:TextBox id="txtSolutionPeriods" runat="server" />
    <input type="hidden" id="hdPeriodsIds" runat="server" />
    <input type="radio" id="rdBusiType1" runat="server" />
    <input type="radio" id="rdBusiType2" runat="server" />
  </form>
</body>
</html>
