<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.CreateProcessWizard_Step3" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateProcessWizard_Step3</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnLast" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" OnClientClick="window.close(); return false;" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:DropDownList id="ddlServiceList" runat="server" />
    <erp:KDErpButton id="imgBtnNext" runat="server" />
    <asp:TextBox id="txtStep" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtStep" />
    <asp:RequiredFieldValidator id="RequiredFieldValidatorCode" runat="server" ControlToValidate="txtCode" />
    <asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="txtStep" MinimumValue="1" MaximumValue="20" Type="Integer" />
    <input type="hidden" id="hdValidFrom" runat="server" />
    <input type="hidden" id="hdValidThru" runat="server" />
    <asp:TextBox id="txtProcessDesc" runat="server" />
  </form>
</body>
</html>
