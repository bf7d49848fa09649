<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcInsWatch" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcInsWatch</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtSelTool" runat="server" />
    <asp:TextBox id="txtToolSel" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
