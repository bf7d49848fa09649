<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.AttachmentFileEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttachmentFileEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="txtName" />
    <asp:RequiredFieldValidator id="rfvName" runat="server" ControlToValidate="txtName" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:Label id="lblStatus" runat="server" />
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <input type="file" id="upFile" runat="server" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <input type="hidden" id="hdRefresh" runat="server" />
  </form>
</body>
</html>
