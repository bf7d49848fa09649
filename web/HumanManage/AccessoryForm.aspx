<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.AccessoryForm" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AccessoryForm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="category" runat="server" />
    <asp:Literal id="lterrmsg" runat="server" />
    <script type="text/javascript"><asp:Literal id="lbscript" runat="server" /></script>
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="accessoryName" />
    <input type="hidden" id="hdAccessoryID" runat="server" />
    <asp:TextBox id="accessoryName" runat="server" />
    <input type="file" id="uploadFile" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="ImageNext" runat="server" />
    <asp:CheckBox id="delTemplate" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
  </form>
</body>
</html>
