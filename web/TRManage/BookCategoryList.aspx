<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.BookCategoryList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BookCategoryList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="selectedids" runat="server" />
    <input type="hidden" id="SubPageSize" runat="server" />
    <input type="hidden" id="Path" runat="server" />
    <input type="hidden" id="Type" runat="server" />
    <input type="hidden" id="CompanyCode" runat="server" />
    <script>var itemid = ''; document.onclick = function (e) { itemid = e.target.getAttribute('itemid') || itemid; };</script>
    <a href="BookCategoryEdit.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('BookCategoryEdit.aspx?logid=' + itemid)">修改</a>
    <a href="#" onclick="window.open('BookCategoryDelete.aspx?DeleteItemsID=' + itemid)">删除</a>
  </form>
</body>
</html>
