<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.WorkflowEnactment.CreateProcessGuid" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateProcessGuid</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
