<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantInfo_Main" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantInfo_Main</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
