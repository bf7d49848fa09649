<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.RCManage.Recommend" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>Recommend</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgOk" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <input type="hidden" id="hdOrgUnitID" runat="server" />
    <input type="hidden" id="hdPositionID" runat="server" />
    <asp:LinkButton id="lbAction" runat="server" />
    <asp:TextBox id="OrgUnitID" runat="server" />
    <asp:TextBox id="PositionID" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
