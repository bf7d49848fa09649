<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ChoosePositionMoveType" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ChoosePositionMoveType</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:RadioButton id="cbxMovePrev" runat="server" />
    <asp:RadioButton id="cbxMoveNext" runat="server" />
    <asp:RadioButton id="cbxMoveTop" runat="server" />
    <asp:RadioButton id="cbxMoveBottom" runat="server" />
    <asp:RadioButton id="cbxMoveCustomPrev" runat="server" />
    <asp:RadioButton id="cbxMoveCustomNext" runat="server" />
    <asp:TextBox id="txtPrevStep" runat="server" />
    <asp:TextBox id="txtNextStep" runat="server" />
    <asp:RadioButton id="cbxMoveStep" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtPrevStep" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="txtPrevStep" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <erp:KDErpButton id="Imagebutton1" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  <!-- a move done (the code sets m_dictReturn and closes): the opening frameset shows its tree again -->
  <script type="text/javascript">if (window.m_dictReturn && window.opener && !opener.closed) opener.location.reload();</script>
</body>
</html>
