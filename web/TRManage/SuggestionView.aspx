<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.SuggestionView" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SuggestionView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <input type="hidden" id="logid" runat="server" />
    <asp:CheckBox id="cbContinue" runat="server" />
    <input type="text" id="lbShowText" runat="server" />
    <input type="hidden" id="PageSize" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtPublishRoom" runat="server" />
    <asp:TextBox id="txtAuthor" runat="server" />
    <asp:TextBox id="txtQuantity" runat="server" />
    <input type="hidden" id="Path" runat="server" />
    <asp:TextBox id="txtNumber" runat="server" />
    <input type="hidden" id="hdLendTime" runat="server" />
    <img id="Img1" runat="server" />
    <input type="hidden" id="checkid" runat="server" />
    <asp:TextBox id="txtLender" runat="server" />
    <input type="hidden" id="txtLenderID" runat="server" />
    <asp:TextBox id="txtTitle" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <input type="hidden" id="hdSuggestiveTime" runat="server" />
    <asp:TextBox id="txtSuggestiveEmployee" runat="server" />
    <input type="hidden" id="CompanyCode" runat="server" />
  </form>
</body>
</html>
