<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDescExtraReqAdd" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescExtraReqAdd</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:DropDownList id="txtLevel" runat="server" />
    <asp:Label id="lterrmsg" runat="server" />
    <asp:Literal id="ltTitle" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <input type="hidden" id="hdExtraReqID" runat="server" />
    <input type="hidden" id="hdPositionID" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtLevel" />
    <asp:TextBox id="txtDesc" runat="server" />
    <asp:DropDownList id="TitleList" runat="server" />
    <span id="TitleDesc" runat="server"></span>
    <asp:TextBox id="txtTitle" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
