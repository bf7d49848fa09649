<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.FormManage.FormDesigner" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>FormDesigner</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
