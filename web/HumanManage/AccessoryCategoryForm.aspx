<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.AccessoryCategoryForm" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AccessoryCategoryForm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:Literal id="lterrmsg" runat="server" />
    <script type="text/javascript"><asp:Literal id="lbscript" runat="server" /></script>
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="categoryName" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:TextBox id="categoryName" runat="server" />
    <input type="hidden" id="hdCategoryID" runat="server" />
    <input type="hidden" id="hdParentID" runat="server" />
    <input type="text" id="SuccessMsg" runat="server" />
    <asp:CheckBox id="cbxContinue" runat="server" />
  </form>
</body>
</html>
