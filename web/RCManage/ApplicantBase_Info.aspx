<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantBase_Info" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantBase_Info</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlposition" runat="server" />
    <asp:TextBox id="emName" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="emName" />
    <asp:TextBox id="emEverName" runat="server" />
    <asp:DropDownList id="emSexDr" runat="server" />
    <asp:TextBox id="emIdcardCode" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator6" runat="server" ControlToValidate="emIdcardCode" />
    <asp:DropDownList id="emNationalityDr" runat="server" />
    <asp:DropDownList id="emPoliticsDr" runat="server" />
    <asp:TextBox id="emNativePlace" runat="server" />
    <asp:TextBox id="emBirthPlace" runat="server" />
    <asp:TextBox id="emTel" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator3" runat="server" ControlToValidate="emTel" />
    <asp:TextBox id="emAddress" runat="server" />
    <asp:TextBox id="emPostalCode" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator4" runat="server" ControlToValidate="emPostalCode" />
    <asp:TextBox id="emEmail" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator5" runat="server" ControlToValidate="emEmail" />
    <asp:DropDownList id="emHealthDr" runat="server" />
    <asp:DropDownList id="emMarriedStatusDr" runat="server" />
    <asp:DropDownList id="emFamilyOriginDr" runat="server" />
    <asp:DropDownList id="emPersonalIngredientDr" runat="server" />
    <asp:DropDownList id="emEmploymentTypeDr" runat="server" />
    <asp:TextBox id="emContinueWorkTime" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="emContinueWorkTime" />
    <asp:TextBox id="emWorkTerm" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="emWorkTerm" />
    <asp:TextBox id="emNowWorkSpeciality" runat="server" />
    <asp:TextBox id="emIDCardAddress" runat="server" />
    <input type="hidden" id="emBirthday" runat="server" />
    <input type="hidden" id="emStartworkTime" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <span id="intit" runat="server"></span>
  </form>
</body>
</html>
