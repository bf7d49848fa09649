<%@ Page Language="C#" AutoEventWireup="false" Inherits="HHrWebUIV92.TRManage.TrainClassViewContent" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainClassViewContent</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltScript" runat="server" />
  </form>
</body>
</html>
