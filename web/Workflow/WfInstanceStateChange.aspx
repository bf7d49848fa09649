<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfInstanceStateChange" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfInstanceStateChange</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="txtInstanceType" runat="server" />
    <input type="hidden" id="txtAction" runat="server" />
    <input type="hidden" id="txtInstanceId" runat="server" />
    <input type="hidden" id="txtNewParticipant" runat="server" />
  </form>
</body>
</html>
