<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.ErrHandle.ErrorInfo" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>提示信息</title>
</head>
<body>
  <form id="Form1" runat="server">
    <p><asp:Label id="lblErrorText" runat="server" /></p>
  </form>
</body>
</html>
