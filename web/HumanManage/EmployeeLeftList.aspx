<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeLeftList" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeLeftList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Repeater id="employeelist" runat="server">
      <ItemTemplate><a href='<%# GetHrefString(Eval("ID")) %>' target="frmright"><%# Eval("Name") %></a></ItemTemplate>
    </asp:Repeater>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
