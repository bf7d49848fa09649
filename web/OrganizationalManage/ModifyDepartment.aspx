<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ModifyDepartment" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifyDepartment</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script type="text/javascript">
    function MsgWindow(url) { open(url); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:TextBox id="txtDeptname" runat="server" />
    <asp:TextBox id="txtResp" runat="server" />
    <asp:TextBox id="txtDesc" runat="server" />
    <input type="hidden" id="hdDate" runat="server" /> <kdweb:DatePicker id="dpDate" for="hdDate"></kdweb:DatePicker>
    <input type="hidden" id="hdemid" runat="server" />
    <asp:TextBox id="txtTel" runat="server" />
    <asp:TextBox id="txtFax" runat="server" />
    <asp:TextBox id="txtSelfCode" runat="server" />
    <asp:TextBox id="txtUnitCode" runat="server" />
    <asp:TextBox id="lbUnitCode" runat="server" />
    <asp:TextBox id="txtEmail" runat="server" />
    <asp:TextBox id="txtUnitLevelName" runat="server" />
    <input type="hidden" id="hdUnitLevelId" runat="server" />
    <asp:RegularExpressionValidator id="RequiredUnitCode" runat="server" ControlToValidate="txtUnitCode" />
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:DropDownList id="ddljc" runat="server" />
    <asp:DropDownList id="ddljobs" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <input type="hidden" id="hdBeginDate" runat="server" /> <kdweb:DatePicker id="dpBeginDate" for="hdBeginDate"></kdweb:DatePicker>
    <input type="hidden" id="hdEndDate" runat="server" /> <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <erp:KDErpButton id="cancel" runat="server" />
    <erp:KDErpButton id="imgsure" runat="server" />
    <asp:CheckBox id="PassByEndDate" runat="server" />
    <asp:TextBox id="lbUpPosition" runat="server" />
    <input type="hidden" id="hdUpPositionId" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="initm" runat="server" /></script>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
