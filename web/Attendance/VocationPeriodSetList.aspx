<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.VocationPeriodSetList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>VocationPeriodSetList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="PeriodName" />
        <asp:BoundColumn DataField="BeginDate" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:BoundColumn DataField="Content" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbAdd" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" Text="刷新" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <script>var itemid = ''; document.onclick = function (e) { itemid = e.target.getAttribute('itemid') || itemid; };</script>
    <a href="VocationPeriodSet.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('VocationPeriodSet.aspx?recordID=' + itemid)">修改</a>
    <a href="#" onclick="window.open('DeleteVocationPeriod.aspx?recordIDs=' + itemid)">删除</a>
  </form>
</body>
</html>
