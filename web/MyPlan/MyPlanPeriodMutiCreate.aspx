<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MyPlanPeriodMutiCreate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanPeriodMutiCreate</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_save" runat="server" OnClientClick="__doPostBack('OKBtn', ''); return false;" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:DropDownList id="ddlInterval" runat="server" />
    <asp:Label id="lbError" runat="server" />
    <asp:LinkButton id="OKBtn" runat="server" />
    <input type="hidden" id="hdStartTime" runat="server" />
    <kdweb:DatePicker id="dpStartTime" for="hdStartTime"></kdweb:DatePicker>
    <input type="hidden" id="hdEndTime" runat="server" />
    <kdweb:DatePicker id="dpEndTime" for="hdEndTime"></kdweb:DatePicker>
  </form>
</body>
</html>
