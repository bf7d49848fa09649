<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.SendEmailList" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SendEmailList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbsend" runat="server" Text="发送" />
    <%= Status %>
  </form>
</body>
</html>
