<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.INoteSetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>INoteSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlNoteName" runat="server" />
  </form>
</body>
</html>
