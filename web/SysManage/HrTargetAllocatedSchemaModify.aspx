<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.HrTargetAllocatedSchemaModify" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetAllocatedSchemaModify</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:TextBox id="txtSchemaName" runat="server" />
    <asp:TextBox id="txtSchemaSortNum" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <input type="hidden" id="txtCategorySerialNumber" runat="server" />
    <input type="hidden" id="txtCategoryName" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtSchemaName" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtSchemaName" />
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
