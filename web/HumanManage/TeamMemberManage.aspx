<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.HumanManage.TeamMemberManage" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TeamMemberManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbTeamName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <asp:ListBox id="lbcanadd" runat="server" />
    <asp:ListBox id="lbhavemembers" runat="server" />
    <asp:LinkButton id="LinkButton1" runat="server" />
    <asp:ImageButton id="imgBtnAdd" runat="server" />
    <asp:ImageButton id="imgBtnDel" runat="server" />
  </form>
</body>
</html>
