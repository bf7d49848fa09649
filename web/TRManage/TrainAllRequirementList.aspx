<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainAllRequirementList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainAllRequirementList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="ClassName" />
        <asp:BoundColumn DataField="FullName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="StatusShowed" />
        <asp:BoundColumn DataField="ApplyDate" />
        <asp:BoundColumn DataField="AppType" />
        <asp:BoundColumn DataField="ClassBuildType" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdFilter" runat="server" />
    <input type="hidden" id="hdAppId" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbApprove" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; } };</script>
    <script type="text/javascript">
      // 审批所点的申请：hdAppId 为"ID,状态,动作"（confirm 同意，其余为退回），再由 lbApprove 提交
      function f_approve(action) { if (!row) return; document.getElementById("hdAppId").value = itemid + "," + row.getAttribute("itemStatus") + "," + action; __doPostBack("lbApprove", ""); }
    </script>
    <a href="javascript:f_approve('confirm')">同意</a>
    <a href="javascript:f_approve('back')">退回</a>
    <a href="#" onclick="window.open('TrainRequirementEdit.aspx?hrapply=1&amp;id=' + itemid)">部门申请</a>
    <a href="#" onclick="window.open('TrainApplicationEdit.aspx?hrapply=1&amp;id=' + row.getAttribute('itemApplicationID'))">个人申请</a>
    <a href="#" onclick="window.open('TrainClassEdit.aspx?type=0&amp;sourceid=' + row.getAttribute('itemApplicationID') + '&amp;emid=' + row.getAttribute('itemEMId'))">建立课程</a>
  </form>
</body>
</html>
