<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.ReserveManage.ReserveBaseInfo" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReserveBaseInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hr:OrganizationalSingletonInfoControl id="EmployeeBase" runat="server" />
  </form>
</body>
</html>
