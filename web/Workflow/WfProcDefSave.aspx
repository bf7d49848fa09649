<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcDefSave" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcDefSave</title>
</head>
<body>
  <script>var sSaveState = "<%= sSaveState %>", sMessage = "<%= sMessage %>";</script>
  <form id="Form1" runat="server">
    <input type="hidden" id="txtServiceId" runat="server" />
    <input type="hidden" id="txtAction" runat="server" />
    <input type="hidden" id="txtItemId" runat="server" />
    <input type="hidden" id="txtWfProcDef" runat="server" />
    <input type="hidden" id="txtActionFrom" runat="server" />
  </form>
</body>
</html>
