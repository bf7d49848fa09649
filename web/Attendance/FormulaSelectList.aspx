<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendanceRuleSelectList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceRuleSelectList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Desc" />
      </Columns>
    </kd:KDGrid>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="btnSure" runat="server" OnClientClick="if (itemid) location.href = 'AttendanceRuleExcute.aspx' + location.search + '&amp;ruleid=' + itemid; return false;" />
    <erp:KDErpButton id="btnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <script>var itemid = ''; document.onclick = function (e) { itemid = e.target.getAttribute('itemid') || itemid; };</script>
    <a href="#" onclick="location.href = 'AttendanceRuleExcute.aspx' + location.search + '&amp;ruleid=' + itemid">确定</a>
  </form>
</body>
</html>
