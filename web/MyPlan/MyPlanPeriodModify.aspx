<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MyPlanPeriodModify" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanPeriodModify</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_save" runat="server" OnClientClick="__doPostBack('OKBtn', ''); return false;" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtPlanName" runat="server" />
    <asp:DropDownList id="ddlInterval" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtSequence" runat="server" />
    <asp:Label id="lbError" runat="server" />
    <asp:Label id="isFillPlan" runat="server" />
    <asp:LinkButton id="OKBtn" runat="server" />
    <asp:CheckBox id="cbContinue" runat="server" />
    <input type="hidden" id="hdStartTimeOld" runat="server" />
    <input type="hidden" id="hdStartTime" runat="server" />
    <kdweb:DatePicker id="dpStartTime" for="hdStartTime"></kdweb:DatePicker>
    <input type="hidden" id="hdEndTime" runat="server" />
    <input type="hidden" id="logid" runat="server" />
    <input type="hidden" id="hdPlanName" runat="server" />
  </form>
</body>
</html>
