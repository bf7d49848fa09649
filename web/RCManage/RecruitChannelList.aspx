<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitChannelList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitChannelList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" Text="删除" />
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="ChannelTypeName" />
        <asp:BoundColumn DataField="ViableMode" />
        <asp:BoundColumn DataField="Contact" />
        <asp:BoundColumn DataField="Province" />
        <asp:BoundColumn DataField="City" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="filter" runat="server" />
    <input type="hidden" id="selectIds" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; selectIds.value = id; } };</script>
    <a href="RecruitChannelEdit.aspx">新增</a>
    <a href="#" onclick="location.href = 'RecruitChannelEdit.aspx?id=' + itemid">修改</a>
  </form>
</body>
</html>
