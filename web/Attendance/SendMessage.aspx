<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.SendMessage" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SendMessage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lb_sure" runat="server" />
    <asp:Repeater id="repeater" runat="server" />
    <asp:Table id="myTable" runat="server" />
    <asp:LinkButton id="lbselectAll" runat="server" />
    <span id="FONT1" runat="server"></span>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Table id="TableHeader" runat="server" />
  </form>
</body>
</html>
