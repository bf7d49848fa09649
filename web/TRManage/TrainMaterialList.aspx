<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainMaterialList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainMaterialList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Brief" />
        <asp:BoundColumn DataField="PublicDate" />
        <asp:BoundColumn DataField="AttachFiles" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdFilter" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; } };</script>
    <script>function hrefclick(id) { open('AttachDown.aspx?id=' + id); }</script>
    <a href="TrainMaterialEdit.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('TrainMaterialEdit.aspx?id=' + itemid)">修改</a>
    <a href="#" onclick="fetch('ClientGetData.aspx?source=sczl&amp;id=' + itemid).then(function () { location.reload(); })">删除</a>
  </form>
</body>
</html>
