<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionPlanManage_Edit" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionPlanManage_Edit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:LinkButton id="lbnSave" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    <input type="hidden" id="hasSaved" runat="server" />
    <asp:TextBox id="txtM0" runat="server" />
    <asp:TextBox id="txtM1" runat="server" />
    <asp:TextBox id="txtM2" runat="server" />
    <asp:TextBox id="txtM3" runat="server" />
    <asp:TextBox id="txtM4" runat="server" />
    <asp:TextBox id="txtM5" runat="server" />
    <asp:TextBox id="txtM6" runat="server" />
    <asp:TextBox id="txtM7" runat="server" />
    <asp:TextBox id="txtM8" runat="server" />
    <asp:TextBox id="txtM9" runat="server" />
    <asp:TextBox id="txtM10" runat="server" />
    <asp:TextBox id="txtM11" runat="server" />
    <asp:TextBox id="txtM12" runat="server" />
    <asp:RequiredFieldValidator id="Number_RFV0" runat="server" ControlToValidate="txtM0" />
    <asp:RegularExpressionValidator id="Number_REV0" runat="server" ControlToValidate="txtM0" />
    <asp:RequiredFieldValidator id="Number_RFV1" runat="server" ControlToValidate="txtM1" />
    <asp:RegularExpressionValidator id="Number_REV1" runat="server" ControlToValidate="txtM1" />
    <asp:RequiredFieldValidator id="Number_RFV2" runat="server" ControlToValidate="txtM2" />
    <asp:RegularExpressionValidator id="Number_REV2" runat="server" ControlToValidate="txtM2" />
    <asp:RequiredFieldValidator id="Number_RFV3" runat="server" ControlToValidate="txtM3" />
    <asp:RegularExpressionValidator id="Number_REV3" runat="server" ControlToValidate="txtM3" />
    <asp:RequiredFieldValidator id="Number_RFV4" runat="server" ControlToValidate="txtM4" />
    <asp:RegularExpressionValidator id="Number_REV4" runat="server" ControlToValidate="txtM4" />
    <asp:RequiredFieldValidator id="Number_RFV5" runat="server" ControlToValidate="txtM5" />
    <asp:RegularExpressionValidator id="Number_REV5" runat="server" ControlToValidate="txtM5" />
    <asp:RequiredFieldValidator id="Number_RFV6" runat="server" ControlToValidate="txtM6" />
    <asp:RegularExpressionValidator id="Number_REV6" runat="server" ControlToValidate="txtM6" />
    <asp:RequiredFieldValidator id="Number_RFV7" runat="server" ControlToValidate="txtM7" />
    <asp:RegularExpressionValidator id="Number_REV7" runat="server" ControlToValidate="txtM7" />
    <asp:RequiredFieldValidator id="Number_RFV8" runat="server" ControlToValidate="txtM8" />
    <asp:RegularExpressionValidator id="Number_REV8" runat="server" ControlToValidate="txtM8" />
    <asp:RequiredFieldValidator id="Number_RFV9" runat="server" ControlToValidate="txtM9" />
    <asp:RegularExpressionValidator id="Number_REV9" runat="server" ControlToValidate="txtM9" />
    <asp:RequiredFieldValidator id="Number_RFV10" runat="server" ControlToValidate="txtM10" />
    <asp:RegularExpressionValidator id="Number_REV10" runat="server" ControlToValidate="txtM10" />
    <asp:RequiredFieldValidator id="Number_RFV11" runat="server" ControlToValidate="txtM11" />
    <asp:RegularExpressionValidator id="Number_REV11" runat="server" ControlToValidate="txtM11" />
    <asp:RequiredFieldValidator id="Number_RFV12" runat="server" ControlToValidate="txtM12" />
    <asp:RegularExpressionValidator id="Number_REV12" runat="server" ControlToValidate="txtM12" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
