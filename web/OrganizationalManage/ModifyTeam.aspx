<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.OrganizationalManage.ModifyTeam" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifyTeam</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script type="text/javascript">
    function MsgWindow(url) { open(url); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <input type="hidden" id="hdemid" runat="server" />
    <asp:TextBox id="txtTeamtname" runat="server" />
    <asp:TextBox id="txtPrincipal" runat="server" />
    <asp:TextBox id="txtTask" runat="server" />
    <asp:TextBox id="txtSchedule" runat="server" />
    <asp:TextBox id="txtDesc" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtTeamtname" />
    <input type="hidden" id="hdDate" runat="server" /> <kdweb:DatePicker id="dpDate" for="hdDate"></kdweb:DatePicker>
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="initm" runat="server" /></script>
</body>
</html>
