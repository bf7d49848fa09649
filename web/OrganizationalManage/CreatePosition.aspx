<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.CreatePosition" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreatePosition</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script type="text/javascript">
    function MsgWindow(url) { open(url); }
    // PositionTree's 确定: the chosen 上级职位. The code takes the upper post from the page's id parameter, so the form
    // posts with that post as id (and the post's own unit: no orgUnit).
    function f_setPosition(id, name) {
      document.getElementById("lbUpPosition").value = name;
      document.getElementById("hdUpPositionId").value = id;
      var q = location.search.replace(/^\?/, "").split("&").filter(function (p) { return p && !/^(id|orgUnit)=/i.test(p); });
      document.forms[0].action = "CreatePosition.aspx?id=" + id + (q.length ? "&" + q.join("&") : "");
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <uc1:framebase id="MyBanner" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:Literal id="lbscriptCloseWindow" runat="server" />
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:TextBox id="txtPositionType" runat="server" />
    <input type="hidden" id="hdPositionType" runat="server" />
    <asp:ListBox id="lbJobs" runat="server" />
    <asp:TextBox id="lbUpPosition" runat="server" /> <a href="PositionTree.aspx" onclick="window.open(this.href); return false;">选择上级职位</a>
    <asp:TextBox id="txtNumber" runat="server" />
    <asp:TextBox id="txtPositionSelfCode" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtPositionName" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtPositionName" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator3" runat="server" ControlToValidate="txtPositionName" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtPositionName" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="txtPositionName" />
    <asp:DropDownList id="ddljc" runat="server" AutoPostBack="True" />
    <input type="hidden" id="isUpdatePosition" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <input type="hidden" id="hdBeginDate" runat="server" /> <kdweb:DatePicker id="dpBeginDate" for="hdBeginDate"></kdweb:DatePicker>
    <input type="hidden" id="hdEndDate" runat="server" /> <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <input type="hidden" id="flag" runat="server" />
    <asp:CheckBox id="PassByEndDate" runat="server" />
    <input type="hidden" id="hdUpPositionId" runat="server" />
    <input type="hidden" id="hdOrgUnit" runat="server" />
    <input type="hidden" id="hdOrgUnitID" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
