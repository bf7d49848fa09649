<%@ Page Language="C#" AutoEventWireup="false" Inherits="ZalleRia.ATSManage.AttendanceCollectQuery" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceCollectQuery</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSure" runat="server" />
    <input type="hidden" id="hdIsSubmit" runat="server" />
    <input type="hidden" id="hdSchemeId" runat="server" />
    <input type="checkbox" id="chkSelectSchema" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdBeginDate" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
  </form>
</body>
</html>
