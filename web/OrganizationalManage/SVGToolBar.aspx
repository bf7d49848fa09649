<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.SVGToolBar" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SVGToolBar</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Xml id="XmlWfProcDef" runat="server" />
  </form>
</body>
</html>
