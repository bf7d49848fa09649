<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendancePeriodList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendancePeriodList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="PeriodNo" />
        <asp:BoundColumn DataField="FromDate" />
        <asp:BoundColumn DataField="ToDate" />
        <asp:TemplateColumn><ItemTemplate><%# GetStatus(Eval("Status")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="periodid" runat="server" />
    <input type="hidden" id="changetype" runat="server" />
    <asp:LinkButton id="LinkButton1" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script>var itemid = ''; document.onclick = function (e) { itemid = e.target.getAttribute('itemid') || itemid; };</script>
    <a href="AttendancePeriodEdit.aspx?type=add&amp;id=<%: Request["id"] %>" target="_blank">新增</a>
    <a href="#" onclick="window.open('AttendancePeriodEdit.aspx?type=edit&amp;id=' + itemid)">修改</a>
    <a href="#" onclick="window.open('AttendancePeriodDelete.aspx?DeleteType=period&amp;DeleteItemID=' + itemid)">删除</a>
    <a href="#" onclick="changetype.value = 'start!' + itemid; __doPostBack('LinkButton1', '')">启用</a>
    <a href="#" onclick="changetype.value = 'end!' + itemid; __doPostBack('LinkButton1', '')">关闭</a>
  </form>
</body>
</html>
