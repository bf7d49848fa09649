<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcGetParaList" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcGetParaList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="txtProcDefXml" runat="server" />
    <input type="hidden" id="txtProcId" runat="server" />
  </form>
</body>
</html>
