<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractCategoryForm" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractCategoryForm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <script type="text/javascript"><asp:Literal id="lbscript" runat="server" /></script>
    <asp:Literal id="lterrmsg" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:TextBox id="categoryName" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="categoryName" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtCategoryNumber" />
    <input type="text" id="SuccessMsg" runat="server" />
    <asp:CheckBox id="cbxContinue" runat="server" />
    <input type="hidden" id="oldNumber" runat="server" />
    <input type="hidden" id="oldName" runat="server" />
    <input type="hidden" id="ParentNumber" runat="server" />
    <asp:TextBox id="txtDesc" runat="server" />
    <asp:TextBox id="txtCategoryNumber" runat="server" />
  </form>
</body>
</html>
