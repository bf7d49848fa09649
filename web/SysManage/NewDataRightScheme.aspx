<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.NewDataRightScheme" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>NewDataRightScheme</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="FNumber" runat="server" />
    <asp:TextBox id="FName" runat="server" />
    <asp:TextBox id="FNote" runat="server" />
    <asp:Literal id="message" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="FNumber" />
    <asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="FNumber" />
    <input type="hidden" id="SchemeID" runat="server" />
  </form>
</body>
</html>
