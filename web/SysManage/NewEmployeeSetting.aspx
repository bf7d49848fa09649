<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.NewEmployeeSetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>NewEmployeeSetting</title>
  <script type="text/javascript">
    // Before 删除 (Delete) posts: Table1 is rebuilt on that post, so the ticked rows are read (refresh "requested").
    function img2_Click() { document.getElementById("refresh").value = "requested"; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:ImageButton id="Delete" runat="server" />
    <asp:ImageButton id="Selected" runat="server" />
    <asp:Label id="label" runat="server" />
    <asp:Label id="label1" runat="server" />
    <span id="FONT1" runat="server"></span>
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:ListBox id="fields" runat="server" />
    <input type="hidden" id="refresh" runat="server" />
    <asp:DropDownList id="tables" runat="server" />
    <asp:Table id="Table1" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="message" runat="server" /></script>
</body>
</html>
