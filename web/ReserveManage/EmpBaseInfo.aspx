<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.ReserveManage.EmpBaseInfo" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpBaseInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lblCode" runat="server" />
    <asp:Label id="txtName" runat="server" />
    <asp:Label id="txtUnit" runat="server" />
    <asp:Label id="txtPosition" runat="server" />
    <asp:Label id="txtJobName" runat="server" />
    <asp:Label id="txtPrincipal" runat="server" />
    <asp:Image id="Photo" runat="server" />
  </form>
</body>
</html>
