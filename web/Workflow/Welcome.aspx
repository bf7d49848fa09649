<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.Workflow.Welcome" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>Welcome</title>
</head>
<body>
  <form id="Form1" runat="server">
    <a href="../Download/<%= DownloadPath %>/">Workflow designer</a>
  </form>
</body>
</html>
