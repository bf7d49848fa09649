<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MyPlanPeriod" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanPeriod</title>
  <script type="text/javascript">
    // 选中的行：点击行首序号（KDGrid 以 itemid 给出该行的 FID）
    var selectedid = "";
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) selectedid = a.getAttribute("itemid"); };
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FCode" />
        <asp:BoundColumn DataField="FPlanName" />
        <asp:BoundColumn DataField="FStartTime" />
        <asp:BoundColumn DataField="FEndTime" />
        <asp:BoundColumn DataField="FWeekPlanInterval" />
        <asp:BoundColumn DataField="FSequence" />
        <asp:BoundColumn DataField="FState" />
        <asp:BoundColumn DataField="FIsWritePlan" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="CompanyCodes" runat="server" />
    <a href="javascript:window.open('MyPlanPeriodModify.aspx')">新增</a>
    <a href="javascript:window.open('MyPlanPeriodMutiCreate.aspx')">批量新增</a>
    <a href="javascript:window.open('MyPlanPeriodModify.aspx?logid=' + selectedid)">修改</a>
    <a href="javascript:window.open('MyPlanPeriodDrop.aspx?DeleteItemsID=' + selectedid + '|1')">删除</a>
    <a href="javascript:window.open('MyPlanPeriodDrop.aspx?DeleteItemsID=' + selectedid + '|2')">禁止</a>
    <a href="javascript:window.open('MyPlanPeriodDrop.aspx?DeleteItemsID=' + selectedid + '|3')">启用</a>
  </form>
</body>
</html>
