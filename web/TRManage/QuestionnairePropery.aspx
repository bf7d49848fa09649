<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.TRManage.QuestionnairePropery" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnairePropery</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:ListBox id="lbMemberSelected" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <input type="hidden" id="hdStopTime" runat="server" />
    <kdweb:DatePicker id="dpStopTime" for="hdStopTime"></kdweb:DatePicker>
    <input type="hidden" id="hdStartTime" runat="server" />
    <kdweb:DatePicker id="dpStartTime" for="hdStartTime"></kdweb:DatePicker>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="qiid" runat="server" />
    <erp:KDXGrid id="KDXGrid1" runat="server" />
  </form>
</body>
</html>
