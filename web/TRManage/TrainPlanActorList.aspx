<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainPlanActorList" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainPlanActorList</title>
</head>
<body>
  <form id="Form1" runat="server">

  </form>
</body>
</html>
