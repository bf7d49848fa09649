<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.FormulaManage.FormulaData" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>FormulaData</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
