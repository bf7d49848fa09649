<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.BookCategoryEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BookCategoryEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtName" runat="server" />
    <asp:CheckBox id="cbContinue" runat="server" />
    <asp:Button id="CancleBtn" runat="server" />
    <input type="hidden" id="logid" runat="server" />
    <input type="hidden" id="SaveSuccess" runat="server" />
    <input type="hidden" id="Path" runat="server" />
    <input type="hidden" id="Type" runat="server" />
    <asp:Label id="lbShowText" runat="server" />
    <input type="hidden" id="CompanyCode" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
  </form>
</body>
</html>
