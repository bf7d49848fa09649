<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqNoticeInfo" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqNoticeInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="noticeid" runat="server" />
  </form>
</body>
</html>
