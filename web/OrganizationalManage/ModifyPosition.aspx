<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ModifyPosition" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifyPosition</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script type="text/javascript">
    function MsgWindow(url) { open(url); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:ListBox id="lbJobs" runat="server" />
    <asp:TextBox id="lbUpPosition" runat="server" />
    <asp:TextBox id="txtNumber" runat="server" />
    <asp:TextBox id="txtPositionType" runat="server" />
    <input type="hidden" id="hdPositionType" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:DropDownList id="ddljc" runat="server" />
    <input type="hidden" id="positionid" runat="server" />
    <asp:TextBox id="txtPositionSelfCode" runat="server" />
    <input type="hidden" id="hdOldPositionCode" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtPositionName" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtPositionName" />
    <input type="hidden" id="hdBeginDate" runat="server" /> <kdweb:DatePicker id="dpBeginDate" for="hdBeginDate"></kdweb:DatePicker>
    <input type="hidden" id="hdEndDate" runat="server" /> <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <input type="hidden" id="hdUpPositionId" runat="server" />
    <input type="hidden" id="hdUpPositionName" runat="server" />
    <asp:CheckBox id="PassByEndDate" runat="server" />
    <input type="hidden" id="hdOldNumber" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="lbscript" runat="server" /></script>
</body>
</html>
