<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.AddNewPosition" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AddNewPosition</title>
</head>
<body>
  <form id="Form1" runat="server">
    <ie:TreeView id="treeveiw" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
