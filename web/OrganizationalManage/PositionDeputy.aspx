<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDeputy" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDeputy</title>
  <script type="text/javascript">
    // The rows carry their key as itemid; the delete dialog takes the row last clicked and its position name.
    var itemid = "";
    var itemname = "";
    document.onclick = function (e) { var row = e.target.closest("tr[itemid]"); if (row) { itemid = row.getAttribute("itemid"); itemname = row.cells[2].innerText; } };
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="Agentor" />
        <asp:BoundColumn DataField="BeginTime" />
        <asp:BoundColumn DataField="EndTime" />
      </Columns>
    </kd:KDGrid>
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="PositionDeputyCreate.aspx" target="_blank">新建</a>
    <a href="PositionDeputySetting.aspx" target="_blank">设置</a>
    <a href="PositionDeputyDrop.aspx?DeleteItemsID=&amp;DeleteItemsName=" target="_blank" onclick="this.href = 'PositionDeputyDrop.aspx?DeleteItemsID=' + itemid + '&amp;DeleteItemsName=' + encodeURIComponent(itemname)">删除</a>
    <a href="PositionDeputySelfList.aspx">本人任职情况</a>
  </form>
</body>
</html>
