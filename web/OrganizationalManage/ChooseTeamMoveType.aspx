<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.OrganizationalManage.ChooseTeamMoveType" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ChooseTeamMoveType</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:CheckBox id="cbxMovePrev" runat="server" />
    <asp:CheckBox id="cbxMoveNext" runat="server" />
    <asp:CheckBox id="cbxMoveTop" runat="server" />
    <asp:CheckBox id="cbxMoveBottom" runat="server" />
    <asp:TextBox id="txtPrevStep" runat="server" />
    <asp:TextBox id="txtNextStep" runat="server" />
    <asp:CheckBox id="cbxMoveStep" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtPrevStep" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="txtPrevStep" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  <!-- a move done (the code sets m_dictReturn and closes): the opening frameset shows its tree again -->
  <script type="text/javascript">if (window.m_dictReturn && window.opener && !opener.closed) opener.location.reload();</script>
</body>
</html>
