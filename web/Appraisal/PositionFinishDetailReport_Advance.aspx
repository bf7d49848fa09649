<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PositionFinishDetailReport_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionFinishDetailReport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlSolutions" runat="server" />
    <asp:DropDownList id="ddlPeriods" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
  </form>
</body>
</html>
