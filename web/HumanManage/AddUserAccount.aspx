<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.HumanManage.AddUserAccount" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AddUserAccount</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="keyword" runat="server" />
    <asp:ListBox id="SelectedUser" runat="server" AutoPostBack="true" />
    <asp:Button id="seachbtn" runat="server" />
    <asp:Button id="usrbtn" runat="server" />
    <asp:Button id="usrbtnCancel" runat="server" />
    <asp:Label id="txtshow" runat="server" />
    <asp:DropDownList id="sname" runat="server" />
  </form>
</body>
</html>
