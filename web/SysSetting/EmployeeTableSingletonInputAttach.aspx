<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysSetting.EmployeeTableSingletonInputAttach" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeTableSingletonInputAttach</title>
  <script type="text/javascript">
    function MsgWindow(url) { open(url); }
  </script>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbsave" runat="server" />
    <asp:LinkButton id="lbsaveWithClickTab" runat="server" />
    <hr:OrganizationalSingletonInputControl id="singletoninput" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
