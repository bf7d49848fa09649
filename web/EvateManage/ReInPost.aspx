<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.EvateManage.ReInPost" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReInPost</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:ImageButton id="ImageButton1" runat="server" />
    <asp:ImageButton id="ImageButton2" runat="server" />
    <asp:HyperLink id="HyperLink1" runat="server" />
    <asp:Label id="titleInfo" runat="server" />
    <asp:Label id="empName" runat="server" />
    <asp:Label id="posName" runat="server" />
    <asp:Label id="jobName" runat="server" />
    <asp:TextBox id="unitName" runat="server" />
    <asp:TextBox id="dimUnitName" runat="server" />
    <asp:Label id="dimDate" runat="server" />
    <asp:TextBox id="dimDesc" runat="server" />
    <asp:Label id="dimIsNeverUse" runat="server" />
    <asp:Label id="dimReason" runat="server" />
  </form>
</body>
</html>
