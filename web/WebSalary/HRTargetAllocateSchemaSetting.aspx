<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.WebSalary.HrTargetAllocateSchemaSetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetAllocateSchemaSetting</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
