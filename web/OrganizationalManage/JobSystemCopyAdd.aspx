<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.JobSystemCopyAdd" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>JobSystemCopyAdd</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltmsg" runat="server" />
    <asp:LinkButton id="lbCreate" runat="server" />
    <asp:TextBox id="txtCompanyName" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="hdCompanyId" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtCompanyName" />
  </form>
</body>
</html>
