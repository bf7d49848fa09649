<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.EventLogEntryViewer" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EventLogEntryViewer</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltSource" runat="server" />
    <asp:Literal id="ltCategory" runat="server" />
    <asp:Literal id="ltType" runat="server" />
    <asp:Literal id="ltUser" runat="server" />
    <asp:Literal id="ltMessage" runat="server" />
    <asp:Literal id="ltDate" runat="server" />
  </form>
</body>
</html>
