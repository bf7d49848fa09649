<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysSetting.EmployeeTableSingletonInfo" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeTableSingletonInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hr:OrganizationalSingletonInfoControl id="singletonview" runat="server" />
    <hr:OrganizationalSingletonInfoControl id="Employeesingletoninfoviewercontrol1" runat="server" />
    <asp:LinkButton id="lbMain" runat="server" />
    <asp:LinkButton id="lbSubjoin" runat="server" />
  </form>
</body>
</html>
