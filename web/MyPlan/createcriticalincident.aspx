<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.CreateCriticalIncident" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateCriticalIncident</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_save" runat="server" OnClientClick="__doPostBack('lbSave', ''); return false;" />
    <erp:KDErpButton id="btn_close" runat="server" />
    <input type="hidden" id="ip_TimeGenerated" runat="server" />
    <kdweb:DatePicker id="dpIp_TimeGenerated" for="ip_TimeGenerated"></kdweb:DatePicker>
    <asp:DropDownList id="ddl_Emp" runat="server" AutoPostBack="true" />
    <asp:TextBox id="txt_Content" runat="server" />
    <asp:TextBox id="txt_Type" runat="server" />
    <asp:TextBox id="txt_Score" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:CheckBox id="checked_flag" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
