<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.ErrHandle.HumanSystemError" ValidateRequest="false" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>错误信息</title>
</head>
<body>
  <form id="Form1" runat="server">
    <p><asp:Label id="lblMessage" runat="server" /></p>
    <p><asp:Label id="lblDetail" runat="server" /></p>
  </form>
</body>
</html>
