<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.UserDefinedUnitMembers" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserDefinedUnitMembers</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbUnknowUnitName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <asp:ListBox id="lbcanadd" runat="server" />
    <asp:ListBox id="lbhavemembers" runat="server" />
    <asp:LinkButton id="LinkButton1" runat="server" />
    <asp:ImageButton id="addMember" runat="server" />
    <asp:ImageButton id="deleteMember" runat="server" />
    <asp:ImageButton id="addAllMember" runat="server" />
    <asp:ImageButton id="deleteAllMember" runat="server" />
  </form>
</body>
</html>
