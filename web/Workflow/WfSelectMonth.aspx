<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfSelectMonth" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfSelectMonth</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="KDBtnCancel" runat="server" />
    <asp:Label id="lblTitle" runat="server" />
    <asp:Label id="lblMon1" runat="server" />
    <asp:Label id="lblMon2" runat="server" />
    <asp:Label id="lblMon3" runat="server" />
    <asp:Label id="lblMon4" runat="server" />
    <asp:Label id="lblMon5" runat="server" />
    <asp:Label id="lblMon6" runat="server" />
    <asp:Label id="lblMon7" runat="server" />
    <asp:Label id="lblMon8" runat="server" />
    <asp:Label id="lblMon9" runat="server" />
    <asp:Label id="lblMon10" runat="server" />
    <asp:Label id="lblMon11" runat="server" />
    <asp:Label id="lblMon12" runat="server" />
    <erp:KDErpButton id="KDBtnOk" runat="server" />
  </form>
</body>
</html>
