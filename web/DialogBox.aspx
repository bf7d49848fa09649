<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.DialogBox" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DialogBox</title>
</head>
<body>
  <form id="Form1" runat="server">
    <iframe src="<%: Request.QueryString["DialogURL"] %>"></iframe>
  </form>
</body>
</html>
