<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.EmployeeCodingSetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeCodingSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSetUseGen" runat="server" />
    <asp:LinkButton id="lbGenerate" runat="server" />
    <span id="FONT1" runat="server"></span>
    <asp:Table id="Table1" runat="server">
      <asp:TableRow><asp:TableCell /><asp:TableCell /></asp:TableRow>
      <asp:TableRow><asp:TableCell /><asp:TableCell /></asp:TableRow>
      <asp:TableRow><asp:TableCell /><asp:TableCell /></asp:TableRow>
      <asp:TableRow><asp:TableCell /><asp:TableCell /></asp:TableRow>
      <asp:TableRow><asp:TableCell /><asp:TableCell /></asp:TableRow>
    </asp:Table>
    <asp:Literal id="message" runat="server" />
    <input type="hidden" id="setUseGenValue" runat="server" />
    <input type="hidden" id="clearFlag" runat="server" />
    <asp:Label id="state" runat="server" />
    <asp:RadioButtonList id="rd_selected" runat="server" />
    <asp:CheckBox id="ckbReInPosSystemRule" runat="server" />
  </form>
</body>
</html>
