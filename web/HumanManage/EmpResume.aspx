<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmpResume" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpResume</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hrp:CydaLix id="CydaLix1" runat="server" />
  </form>
</body>
</html>
