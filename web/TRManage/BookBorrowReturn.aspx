<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.BookBorrowReturn" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BookBorrowReturn</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="CancleBtn" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <erp:KDErpButton id="OKBtn" runat="server" />
    <input type="hidden" id="logid" runat="server" />
    <input type="text" id="lbShowText" runat="server" />
    <input type="hidden" id="PageSize" runat="server" />
    <asp:DropDownList id="drpCategory" runat="server" />
    <asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="txtName" Operator="DataTypeCheck" Type="Double" />
    <asp:TextBox id="txtCode" runat="server" AutoPostBack="true" />
    <asp:TextBox id="txtPublishRoom" runat="server" />
    <asp:TextBox id="txtAuthor" runat="server" />
    <asp:TextBox id="txtQuantity" runat="server" />
    <input type="hidden" id="Path" runat="server" />
    <asp:TextBox id="txtNumber" runat="server" />
    <input type="hidden" id="hdLendTime" runat="server" />
    <input type="hidden" id="checkid" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:DropDownList id="drpLender" runat="server" AutoPostBack="true" />
    <asp:TextBox id="txtReNumber" runat="server" />
    <input type="text" id="txtCodeErr" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
