<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HrPay.PersonnalPayInfo" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonnalPayInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltmsg" runat="server" />
    <asp:Table id="tbPay" runat="server" />
  </form>
</body>
</html>
