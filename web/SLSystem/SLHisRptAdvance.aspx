<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLHisRptAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLHisRptAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="ckbInPosition" runat="server" />
    <asp:CheckBox id="ckbDimission" runat="server" />
    <asp:CheckBox id="ckbRetire" runat="server" />
  </form>
</body>
</html>
