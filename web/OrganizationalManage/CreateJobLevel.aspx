<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.CreateJobLevel" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateJobLevel</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:DropDownList id="ddlJobGrade" runat="server" />
    <asp:TextBox id="txtJobLevel" runat="server" />
    <asp:RequiredFieldValidator id="rfvJobLevel" runat="server" ControlToValidate="txtJobLevel" />
    <asp:CheckBox id="inputRepeat" runat="server" />
    <asp:Label id="SuccessMsg" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
