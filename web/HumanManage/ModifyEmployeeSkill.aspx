<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ModifyEmployeeSkill" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifyEmployeeSkill</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:Label id="lbskillname" runat="server" />
    <asp:TextBox id="txtLevel" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtLevel" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="txtLevel" ValidationExpression="[1-5]" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
  </form>
</body>
</html>
