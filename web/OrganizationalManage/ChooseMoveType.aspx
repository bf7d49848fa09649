<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ChooseMoveType" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ChooseMoveType</title>
  <script type="text/javascript">
    var m_dictReturn = null;
    function f_confirm() { }
    function f_showOrgUnitTree() {
      var id = window.showModalDialog ? window.showModalDialog("OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b") : null;
      if (id) { document.getElementById("hdpid").value = id; __doPostBack("lbMoveStep", ""); }
    }
    // The message box of the code (info.title, info.msg, info.advanced), shown as a message.
    function KDMsgBox(path, type, info) { alert(info.title + "\n" + info.msg + (info.advanced && info.advanced != info.msg ? "\n" + info.advanced : "")); return true; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:RadioButton id="cbxMoveStep" GroupName="movetype" runat="server" />
    <asp:CheckBox id="chbRedely" runat="server" />
    <asp:RadioButton id="cbxMovePrev" GroupName="movetype" runat="server" />
    <asp:RadioButton id="cbxMoveNext" GroupName="movetype" runat="server" />
    <asp:RadioButton id="cbxMoveTop" GroupName="movetype" runat="server" />
    <asp:RadioButton id="cbxMoveBottom" GroupName="movetype" runat="server" />
    <asp:RadioButton id="cbxMoveUp" GroupName="movetype" runat="server" />
    <asp:TextBox id="txtPrevStep" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator1" ControlToValidate="txtPrevStep" ValidationExpression="\d*" runat="server" />
    <asp:RadioButton id="cbxMoveDown" GroupName="movetype" runat="server" />
    <asp:TextBox id="txtNextStep" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator2" ControlToValidate="txtNextStep" ValidationExpression="\d*" runat="server" />
    <erp:KDErpButton id="imgConfirm" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:LinkButton id="lbMoveStep" runat="server" />
    <asp:LinkButton id="lbConfirm" runat="server" />
    <asp:LinkButton id="lbConfirmChange" runat="server" />
    <input type="hidden" id="hdpid" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <!-- a move done (the code sets m_dictReturn and closes): the opening frameset shows its tree again -->
    <script type="text/javascript">if (window.m_dictReturn && window.opener && !opener.closed) opener.location.reload();</script>
  </form>
</body>
</html>
