<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractInfoForm" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractInfoForm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:DropDownList id="category" runat="server" />
    <asp:TextBox id="remark" runat="server" />
    <asp:Literal id="lterrmsg" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="contractName" />
    <asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="expiration" MinimumValue="0" MaximumValue="1200" Type="Integer" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator4" runat="server" ControlToValidate="category" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <input type="hidden" id="continueAdd" runat="server" />
    <asp:TextBox id="expiration" runat="server" />
    <input type="file" id="template" runat="server" />
    <asp:CheckBox id="delTemplate" runat="server" />
    <asp:TextBox id="contractName" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
  </form>
</body>
</html>
