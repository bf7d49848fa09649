<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OutOfPositionManage.RetireEmployeeManagement_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RetireEmployeeManagement_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdStartDate" runat="server" />
    <input type="hidden" id="hdStopDate" runat="server" />
    <asp:RadioButton id="rbnTempDeptName" runat="server" />
    <asp:RadioButton id="rbnDeptName" runat="server" />
    <asp:TextBox id="txtTempDeptName" runat="server" />
    <asp:TextBox id="txtDeptName" runat="server" />
    <input type="hidden" id="unitcodes" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
