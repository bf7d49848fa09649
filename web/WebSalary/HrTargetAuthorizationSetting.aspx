<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.WebSalary.HrTargetAuthorizationSetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetAuthorizationSetting</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
