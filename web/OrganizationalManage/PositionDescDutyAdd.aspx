<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDescDutyAdd" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescDutyAdd</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="DutySerialNo" runat="server" />
    <asp:TextBox id="DutyDesc" runat="server" />
    <asp:ImageButton id="btnOK" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="hdPositionID" runat="server" />
    <input type="hidden" id="hdDutyID" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="DutySerialNo" />
    <asp:CheckBox id="AotoGen" runat="server" />
    <asp:TextBox id="txtWeight" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:Label id="msg" runat="server" />
    <asp:CheckBox id="cbxContinue" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="DutySerialNo" />
  </form>
  <script type="text/javascript"><asp:Literal id="lbscript" runat="server" /></script>
</body>
</html>
