<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ItemCreate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ItemCreate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtItemName" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:DropDownList id="txtDataType" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:TextBox id="txtDataLength" runat="server" />
    <asp:TextBox id="txtFWeiSu" runat="server" />
    <asp:LinkButton id="lknSave" runat="server" />
    <erp:KDErpButton id="btn_sure_1" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
