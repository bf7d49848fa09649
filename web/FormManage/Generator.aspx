<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.FormManage.Generator" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>Generator</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
