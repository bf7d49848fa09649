<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.BookList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BookList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Number" />
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="CategoryName" />
        <asp:BoundColumn DataField="Author" />
        <asp:BoundColumn DataField="TotalAmount" />
        <asp:BoundColumn DataField="CurrentAmount" />
        <asp:BoundColumn DataField="Price" />
        <asp:BoundColumn DataField="PublishHourse" />
        <asp:TemplateColumn><ItemTemplate><a href="BookDelete.aspx?DeleteItemsID=<%# Eval("ID") %>">删除</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="projectid" runat="server" />
    <asp:LinkButton id="lbProject" runat="server" />
    <input type="hidden" id="selectedid" runat="server" />
    <input type="hidden" id="CompanyCode" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbCancelQuery" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <script>var itemid = ''; document.onclick = function (e) { itemid = e.target.getAttribute('itemid') || itemid; };</script>
    <a href="BookEdit.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('BookEdit.aspx?logid=' + itemid)">修改</a>
    <a href="#" onclick="window.open('BookEdit.aspx?flag=view&amp;logid=' + itemid)">查看</a>
  </form>
</body>
</html>
