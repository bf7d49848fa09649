<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysSetting.EmployeeTableSingletonInput" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeTableSingletonInput</title>
  <script type="text/javascript">
    function MsgWindow(url) { open(url); }
  </script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbsave" runat="server" />
    <hr:OrganizationalSingletonInputControl id="singletoninput" runat="server" />
    <hr:OrganizationalSingletonInputControl id="Employeesingletoninputcontrol1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdSalarySyn" runat="server" />
  </form>
</body>
</html>
