<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantInfo_List" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantInfo_List</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Repeater id="tablelist" runat="server" />
    <asp:Repeater id="tablelist1" runat="server" />
  </form>
</body>
</html>
