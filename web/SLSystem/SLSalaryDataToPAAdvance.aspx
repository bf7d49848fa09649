<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLSalaryDataToPAAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLSalaryDataToPAAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    <asp:TextBox id="txtJob" runat="server" />
    <input type="hidden" id="unitcode" runat="server" />
    <asp:TextBox id="txtCompany" runat="server" />
    <input type="hidden" id="schemeid" runat="server" />
  </form>
</body>
</html>
