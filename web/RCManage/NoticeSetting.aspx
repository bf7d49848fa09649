<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.NoticeSetting" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>NoticeSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="smtp" runat="server" />
    <asp:TextBox id="title" runat="server" />
    <asp:TextBox id="email" runat="server" />
    <asp:TextBox id="footer" runat="server" />
    <asp:TextBox id="contactperson" runat="server" />
    <asp:TextBox id="phone" runat="server" />
    <asp:TextBox id="content" runat="server" />
    <asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="smtp" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <asp:Label id="Status" runat="server" />
    <input type="hidden" id="logid" runat="server" />
    <input type="hidden" id="hdCode" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
