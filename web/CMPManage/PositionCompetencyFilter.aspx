<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.CMPManage.PositionCompetencyFilter" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionCompetencyFilter</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtGroupUnit" runat="server" />
    <asp:TextBox id="txtCompetency" runat="server" />
    <input type="hidden" id="hdUnitcodes" runat="server" />
    <input type="hidden" id="hdCompetenceid" runat="server" />
  </form>
</body>
</html>
