<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.ErrHandle.HumanSystemSuccess" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>操作成功</title>
</head>
<body>
  <form id="Form1" runat="server">
    <p><asp:Label id="lblMessage" runat="server" /></p>
  </form>
</body>
</html>
