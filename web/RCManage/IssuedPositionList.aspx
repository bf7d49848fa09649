<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.IssuedPositionList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>IssuedPositionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnDeleteNew" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDXGrid id="KDXGrid2" runat="server">
      <erp:Header>
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
      </erp:Header>
    </erp:KDXGrid>
    <asp:Literal id="ltscript" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    <img id="lookup" runat="server" />
    <input type="hidden" id="pids" runat="server" />
    <input type="hidden" id="activityid" runat="server" />
    <input type="hidden" id="dates" runat="server" />
    <asp:Label id="tip" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <input type="hidden" id="appid" runat="server" />
  </form>
</body>
</html>
