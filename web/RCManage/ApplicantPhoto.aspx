<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantPhoto" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantPhoto</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
