<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.ReserveManage.EmployeeFrameset" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeFrameset</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdMultiSearchEmp" runat="server" />
    <input type="hidden" id="hdMultiSearchType" runat="server" />
    <input type="hidden" id="hdFromCEO" runat="server" />
    <input type="hidden" id="hdPermission" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <iframe name="frmright" src="<%= FrmrightUrl %>"></iframe>
  </form>
</body>
</html>
