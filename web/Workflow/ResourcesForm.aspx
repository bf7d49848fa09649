<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.ResourcesForm" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ResourcesForm</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
