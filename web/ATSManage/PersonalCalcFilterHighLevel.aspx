<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.ATSManage.PersonalCalcFilterHighLevel" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonalCalcFilterHighLevel</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdBeginDate" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <input type="hidden" id="hdSchemeId" runat="server" />
    <input type="checkbox" id="chkLate" runat="server" />
    <input type="checkbox" id="chkEarly" runat="server" />
    <input type="checkbox" id="chkAbsentHour" runat="server" />
    <input type="checkbox" id="chkOverTime" runat="server" />
    <input type="checkbox" id="chkNoCard" runat="server" />
    <input type="checkbox" id="chkNormal" runat="server" />
    <input type="checkbox" id="chkSelectSchema" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <input type="hidden" id="hdIsSubmit" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
