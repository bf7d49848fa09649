<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.GetDataForClient" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GetDataForClient</title>
</head>
<body>
  <form id="Form1" runat="server">
  </form>
</body>
</html>
