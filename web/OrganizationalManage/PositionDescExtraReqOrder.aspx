<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.OrganizationalManage.PositionDescExtraReqOrder" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescExtraReqOrder</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:DropDownList id="txtLevel" runat="server" />
    <asp:Literal id="lterrmsg" runat="server" />
    <asp:Literal id="ltTitle" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <input type="hidden" id="hdPositionID" runat="server" />
    <input type="hidden" id="hdExReqIDOeder" runat="server" />
    <input type="hidden" id="hdExtraReqID" runat="server" />
    <asp:ListBox id="TitleList" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
