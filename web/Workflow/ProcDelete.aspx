<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.ProcDelete" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcDelete</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltDeleteItemInfo" runat="server" />
  </form>
</body>
</html>
