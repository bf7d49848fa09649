<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.JobReport" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>JobReport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="tbPsReport" runat="server" />
    <input type="hidden" id="hdCompanyId" runat="server" />
    <input type="hidden" id="hdJobCategoryId" runat="server" />
    <input type="hidden" id="hdSelectedPositionID" runat="server" />
    <input type="hidden" id="hdJobID" runat="server" />
    <asp:LinkButton id="lbJobToPosition" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
