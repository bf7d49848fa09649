<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanLeave" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanLeave</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbnInit" runat="server" />
    <asp:LinkButton id="lbnSave" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <input type="hidden" id="xmlData" runat="server" />
    <input type="hidden" id="empIds" runat="server" />
    <input type="hidden" id="selectedValues" runat="server" />
    <asp:Table id="myTable" runat="server" />
    <asp:Literal id="ltScript" runat="server" />
  </form>
</body>
</html>
