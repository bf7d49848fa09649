<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.TRManage.TrainActivityLeave" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityLeave</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtClassName" runat="server" />
    <asp:TextBox id="txtLeaver" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    <erp:KDErpButton id="imgBtnSubmit" runat="server" />
    <input type="hidden" id="ItemID" runat="server" />
    <asp:RadioButton id="rbPublic" runat="server" />
    <asp:RadioButton id="rbProvate" runat="server" />
    <asp:TextBox id="txtCause" runat="server" />
    <input type="hidden" id="SenderID" runat="server" />
  </form>
</body>
</html>
