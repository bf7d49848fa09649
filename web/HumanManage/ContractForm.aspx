<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractForm" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractForm</title>
</head>
<body>
  <form id="Form1" runat="server">
  </form>
</body>
</html>
