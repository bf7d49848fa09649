<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.VocationPeriodSet" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>VocationPeriodSet</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <asp:LinkButton id="lbAdd" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:CheckBox id="inputRepeat" runat="server" />
    <asp:Label id="SuccessMsg" runat="server" />
    <erp:KDErpButton id="ImageSure" runat="server" OnClientClick="__doPostBack(location.search.indexOf('recordID=') < 0 ? 'lbAdd' : 'lbRefresh', ''); return false;" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <script>function MsgWindow(url) { open(url); }</script>
    开始日期 <input type="date" onchange="hdDate.value = this.value" /> 结束日期 <input type="date" onchange="hdDate1.value = this.value" />
  </form>
</body>
</html>
