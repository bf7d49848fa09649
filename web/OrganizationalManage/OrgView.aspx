<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.OrgView" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>OrgView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Xml id="XmlWfProcDef" runat="server" />
  </form>
</body>
</html>
