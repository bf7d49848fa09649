<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.BObjectGetList" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BObjectGetList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="txtData" runat="server" />
    <input type="hidden" id="txtName" runat="server" />
    <input type="hidden" id="txtUrl" runat="server" />
  </form>
</body>
</html>
