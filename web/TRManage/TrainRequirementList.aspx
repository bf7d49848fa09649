<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainRequirementList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainRequirementList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="FullName" />
        <asp:BoundColumn DataField="ApplyDate" />
        <asp:BoundColumn DataField="StatusShowed" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdFilter" runat="server" />
    <input type="hidden" id="hdAppId" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbApprove" runat="server" Text="批准" />
    <asp:LinkButton id="lbFinish" runat="server" Text="完成" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; hdAppId.value = id; } };</script>
    <%-- 新增：code 为本页按用户的培训需求权限范围算出的 Code，新需求据此带出用户所在的申请部门 --%>
    <a href="#" onclick="window.open('TrainRequirementEdit.aspx?code=<%= Code %>' + location.search.replace('?', '&amp;'))">新增</a>
    <a href="#" onclick="window.open('TrainRequirementEdit.aspx?id=' + itemid)">修改</a>
    <a href="#" onclick="window.open('TrainRequirementEdit.aspx?view=1&amp;id=' + itemid)">查看</a>
    <a href="#" onclick="window.open('RequirementClassList.aspx?id=' + itemid)">申请课程</a>
    <a href="#" onclick="fetch('ClientGetData.aspx?source=scxq&amp;id=' + itemid).then(function () { location.reload(); })">删除</a>
  </form>
</body>
</html>
