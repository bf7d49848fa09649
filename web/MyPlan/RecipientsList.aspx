<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.RecipientsList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecipientsList</title>
  <script src="../js/F7.js"></script>
  <script type="text/javascript">
    // 选中的行：点击行首序号（KDGrid 以 itemid 给出该行的 收件人的 ID）
    var selectedid = "";
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) selectedid = a.getAttribute("itemid"); };
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdPerPeriodID" runat="server" />
    <input type="hidden" id="hdCurPeriodID" runat="server" />
    <input type="hidden" id="hdNextPeriodID" runat="server" />
    <input type="hidden" id="hdSelEmpID" runat="server" />
    <input type="hidden" id="hdemids" runat="server" />
    <asp:LinkButton id="lbInsertRecipients" runat="server" />
    <input type="text" id="txtRecipientNames" readonly="readonly" />
    <a href="#" onclick="F7Open('employee', true, 'f_setRecipients', f7Range); return false;">添加收件人</a>
    <script type="text/javascript">
      // 收件人在整个集团中选（推断：本页不给范围，计划人多无管理范围，按用户权限则选不到人）
      var f7Range = "<%= Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetBusinessGroup() == null ? "" : Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetBusinessGroup().Code %>";
      // 员工 F7 交回所选职员：其 ID 以逗号连接放入 hdemids（lbInsertRecipients 逐个加为收件人），姓名显示在名称框
      function f_setRecipients(ids, names) {
        document.getElementById("hdemids").value = ids.join(",");
        document.getElementById("txtRecipientNames").value = names.join(",");
        __doPostBack("lbInsertRecipients", "");
      }
    </script>
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="EMail" />
      </Columns>
    </kd:KDGrid>
    <a href="javascript:window.open('RecipientsDrop.aspx?senderId=<%= Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.ID %>&DeleteItemsID=' + selectedid)">删除收件人</a>
    <a href="javascript:window.open('MyPlanSendEmail.aspx?senderId=<%= Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.ID %>&SelEmpId=' + document.getElementById('hdSelEmpID').value + '&CurrentPeriodID=' + document.getElementById('hdCurPeriodID').value + '&ForwardPeriodID=' + document.getElementById('hdPerPeriodID').value)">发送</a>
  </form>
</body>
</html>
