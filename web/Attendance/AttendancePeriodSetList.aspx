<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendancePeriodSetList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendancePeriodSetList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false" />
    <asp:LinkButton id="LinkButton1" runat="server" Text="生成考勤周期" />
    <input type="hidden" id="periodid" runat="server" />
    <script>var itemid = ''; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; periodid.value = id; } };</script>
    <a href="AttendancePeriodSetEdit.aspx?type=add" target="_blank">新增</a>
    <a href="#" onclick="window.open('AttendancePeriodSetEdit.aspx?type=edit&amp;id=' + itemid)">修改</a>
    <a href="#" onclick="window.open('AttendancePeriodDelete.aspx?DeleteType=periodtype&amp;DeleteItemID=' + itemid)">删除</a>
    <a href="#" onclick="location.href = 'AttendancePeriodList.aspx?id=' + itemid">考勤周期</a>
  </form>
</body>
</html>
