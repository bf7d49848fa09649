<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ClientGetData" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ClientGetData</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
