<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ModifyBusinessGroup" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifyBusinessGroup</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script type="text/javascript">
    function MsgWindow(url) { open(url); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:TextBox id="txtGroupname" runat="server" />
    <asp:TextBox id="txtTel" runat="server" />
    <asp:TextBox id="txtFax" runat="server" />
    <asp:TextBox id="txtSelfCode" runat="server" />
    <asp:TextBox id="txtUnitCode" runat="server" />
    <input type="hidden" id="hdDate" runat="server" /> <kdweb:DatePicker id="dpDate" for="hdDate"></kdweb:DatePicker>
    <asp:TextBox id="txtAddress" runat="server" />
    <asp:TextBox id="txtUnitLevelName" runat="server" />
    <input type="hidden" id="hdUnitLevelId" runat="server" />
    <input type="hidden" id="hdemid" runat="server" />
    <asp:TextBox id="txtPostCode" runat="server" />
    <asp:TextBox id="txtCorp" runat="server" />
    <asp:TextBox id="txtEmail" runat="server" />
    <asp:DropDownList id="ddlTrade" runat="server" />
    <asp:TextBox id="txtHomepage" runat="server" />
    <asp:DropDownList id="ddlEconomyCategory" runat="server" />
    <asp:TextBox id="txtDesc" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidatorBusiness" runat="server" ControlToValidate="txtGroupname" />
    <asp:RequiredFieldValidator id="RequiredUnitCode" runat="server" ControlToValidate="txtUnitCode" />
    <asp:RegularExpressionValidator id="RequiredUnitCode2" runat="server" ControlToValidate="txtUnitCode" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  <script type="text/javascript"><asp:Literal id="initm" runat="server" /></script>
</body>
</html>
