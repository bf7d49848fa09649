<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.BatchInputForEditBaseInfo" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BatchInputForEditBaseInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="CheckBox1" runat="server" />
    <asp:DropDownList id="DropDownList1" runat="server" />
    <asp:Button id="Button1" runat="server" />
    <asp:Label id="Label1" runat="server" />
  </form>
</body>
</html>
