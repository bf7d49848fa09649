<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.EmployeeServiceYearsLifeRule" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeServiceYearsLifeRule</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:RadioButton id="rbnCalculate" runat="server" />
    <asp:RadioButton id="rbnUnCalculate" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
