<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.FormManage.FormViewer" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>FormViewer</title>
</head>
<body>
  <form id="Form1" runat="server">
    <%= ErrMsg %>
    <% if (!hasFormCreated && ErrMsg.Length == 0) { %><a href="CreateForm.aspx?ProcessId=<%= ProcessId.Value %>">CreateForm</a><% } %>
    <hr:FormBuilder id="MyForm" runat="server" />
    <input type="hidden" id="ProcessId" runat="server" />
    <input type="hidden" id="FormId" runat="server" />
    <input type="hidden" id="ActivityInsId" runat="server" />
    <script>var isReleased = <asp:Literal id="ltisReleased" runat="server" />;</script>
  </form>
</body>
</html>
