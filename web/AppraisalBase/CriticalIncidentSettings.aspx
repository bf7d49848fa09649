<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.CriticalIncidentSettings" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CriticalIncidentSettings</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="chkUseCriticalIncidentCheck" runat="server" />
    <asp:LinkButton id="lbnSave" runat="server" Text="保存" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
