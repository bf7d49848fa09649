<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.OrgType" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>OrgType</title>
</head>
<body>
  <form id="Form1" runat="server">
    <iframe name="frmdetail" src="<%= url %>"></iframe>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
