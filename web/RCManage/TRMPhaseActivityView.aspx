<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.TRMPhaseActivityView" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TRMPhaseActivityView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="tbList" runat="server" />
    <asp:TextBox id="txtApplicantName" runat="server" />
  </form>
</body>
</html>
