<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfTableEdit" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfTableEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="txtTableType" runat="server" />
    <input type="hidden" id="txtItemId" runat="server" />
  </form>
</body>
</html>
