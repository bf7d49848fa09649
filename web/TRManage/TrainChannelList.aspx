<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainChannelList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainChannelList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Cost" />
        <asp:BoundColumn DataField="Province" />
        <asp:BoundColumn DataField="City" />
        <asp:BoundColumn DataField="ContactWay" />
        <asp:BoundColumn DataField="ChannelTypeName" />
        <asp:BoundColumn DataField="Describe" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdFilter" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; } };</script>
    <a href="TrainChannelEdit.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('TrainChannelEdit.aspx?id=' + itemid)">修改</a>
    <a href="#" onclick="fetch('ClientGetData.aspx?source=scqd&amp;id=' + itemid).then(function () { location.reload(); })">删除</a>
  </form>
</body>
</html>
