<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HrPay.HRLoginToPaySystem" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HRLoginToPaySystem</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="txtUser" runat="server" />
    <input type="hidden" id="txtPass" runat="server" />
    <input type="hidden" id="txtAcctName" runat="server" />
    <input type="hidden" id="selAcct" runat="server" />
    <input type="hidden" id="txtAccount" runat="server" />
    <input type="hidden" id="EASParams" runat="server" />
    <input type="hidden" id="AlgID" runat="server" />
    <input type="hidden" id="txtLanguage" runat="server" />
  </form>
</body>
</html>
