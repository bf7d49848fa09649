<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.EmployeeDataRightParmControl" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeDataRightParmControl</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:RadioButton id="rbnRevoke" runat="server" />
    <asp:RadioButton id="rbnGrant" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
