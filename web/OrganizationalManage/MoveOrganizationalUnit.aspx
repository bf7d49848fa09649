<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.MoveOrganizationalUnit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MoveOrganizationalUnit</title>
  <script type="text/javascript">
    // 取消 when a unit of that name is there already: no move, the window closes.
    function btnCancel_onClick() { window.close(); return false; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:Label id="lbDelMsg" runat="server" />
    <span id="yesno" runat="server"></span>
    <ie:TreeView id="treeveiw" runat="server" />
    <span id="showtree" runat="server"></span>
    <asp:Literal id="winload" runat="server" />
    <input type="hidden" id="unitid" runat="server" />
    <input type="hidden" id="parentUnitid" runat="server" />
    <asp:Label id="advanceMsg" runat="server" />
    <asp:Button id="changp" runat="server" />
    <asp:LinkButton id="LinkButton1" runat="server" />
    <erp:KDErpButton id="btnSure" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <asp:Button id="btnConfirm" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript2" runat="server" /></script>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
