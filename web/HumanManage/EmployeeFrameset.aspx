<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeFrameset" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeFrameset</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdMultiSearchResults" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <iframe name="frmright" src="<%= FrmrightUrl %>"></iframe>
  </form>
</body>
</html>
