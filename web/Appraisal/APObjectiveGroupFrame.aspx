<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.APObjectiveGroupFrame" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APObjectiveGroupFrame</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
