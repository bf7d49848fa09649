<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Report.DataRightSchemeList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DataRightSchemeList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FNumber" />
        <asp:BoundColumn DataField="FName" />
        <asp:BoundColumn DataField="FNote" />
      </Columns>
    </kd:KDGrid>
    <script>var itemid = ''; document.onclick = function (e) { itemid = e.target.getAttribute('itemid') || itemid; };</script>
    <a href="../SysManage/NewDataRightScheme.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('../SysManage/NewDataRightScheme.aspx?id=' + itemid)">修改</a>
    <a href="#" onclick="window.open('../SysManage/DataRightSchemeTableList.aspx?id=' + itemid)">数据权限</a>
    <a href="#" onclick="window.open('../SysManage/DataRightSchemeUserList.aspx?id=' + itemid)">适用用户</a>
  </form>
</body>
</html>
