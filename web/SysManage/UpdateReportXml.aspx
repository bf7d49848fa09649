<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.UpdateReportXml" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UpdateReportXml</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
