<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.DataDispose" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DataDispose</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
