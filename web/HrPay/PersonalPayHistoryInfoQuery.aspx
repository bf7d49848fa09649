<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HrPay.PersonalPayHistoryInfoQuery" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonalPayHistoryInfoQuery</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSure" runat="server" />
    <input type="hidden" id="hdIsSubmit" runat="server" />
    <input type="hidden" id="condition" runat="server" />
    <input type="hidden" id="hdSchemeId" runat="server" />
    <input type="hidden" id="hdCurrentPutNO" runat="server" />
    <input type="checkbox" id="chkSelectSchema" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:DropDownList id="ddlStartYear" runat="server" />
    <asp:DropDownList id="ddlStartPeriod" runat="server" />
    <input type="text" id="txtStartPutNo" runat="server" />
    <asp:DropDownList id="ddlEndYear" runat="server" />
    <asp:DropDownList id="ddlEndPeriod" runat="server" />
    <input type="text" id="txtEndPutNo" runat="server" />
  </form>
</body>
</html>
