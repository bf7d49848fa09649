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
    <a href="#" onclick="open('TrainRequirementEdit.aspx?hrapply=1&amp;id=' + itemid)">部门申请</a>
    <a href="#" onclick="open('TrainApplicationEdit.aspx?hrapply=1&amp;id=' + row.getAttribute('itemApplicationID'))">个人申请</a>
    <a href="#" onclick="open('TrainClassEdit.aspx?type=0&amp;sourceid=' + row.getAttribute('itemApplicationID') + '&amp;emid=' + row.getAttribute('itemEMId'))">建立课程</a>
  </form>
</body>
</html>
