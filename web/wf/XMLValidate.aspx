<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebUI.wf.XMLValidate" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>XMLValidate</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
