<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.Appraisal.PositionDescription" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescription</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlPosition" runat="server" />
    <input type="hidden" id="hdEmpName" runat="server" />
  </form>
</body>
</html>
