<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.EmpTrainNoteFilter" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpTrainNoteFilter</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
