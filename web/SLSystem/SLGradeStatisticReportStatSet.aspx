<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLGradeStatisticReportStatSet" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLGradeStatisticReportStatSet</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="drpFirstKey" runat="server" />
    <asp:DropDownList id="drpSecondKey" runat="server" />
    <asp:CheckBox id="chkIsShowDetail" runat="server" />
  </form>
</body>
</html>
