<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcDefToolBar" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcDefToolBar</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Xml id="XmlWfProcDef" runat="server" />
  </form>
</body>
</html>
