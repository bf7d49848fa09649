<%@ Page Language="C#" ValidateRequest="false" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.OrgViewSave" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>OrgViewSave</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="txtAction" runat="server" />
    <input type="hidden" id="txtItemId" runat="server" />
    <input type="hidden" id="txtWfProcDef" runat="server" />
    <input type="hidden" id="txtNumber" runat="server" />
    <input type="hidden" id="txtDescription" runat="server" />
    <input type="hidden" id="txtName" runat="server" />
    <input type="hidden" id="txtLevel" runat="server" />
    <input type="hidden" id="txtColor" runat="server" />
    <input type="hidden" id="perType" runat="server" />
    <input type="hidden" id="IsShowUnitPrincipalInfo" runat="server" />
  </form>
</body>
</html>
