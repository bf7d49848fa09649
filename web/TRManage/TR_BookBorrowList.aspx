<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.BookBorrowList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BookBorrowList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EmpName" />
        <asp:BoundColumn DataField="BorrowDate" />
        <asp:BoundColumn DataField="BorrowAmount" />
        <asp:BoundColumn DataField="BookNumber" />
        <asp:BoundColumn DataField="BookName" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="Path" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbCancelQuery" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <input type="hidden" id="CompanyCode" runat="server" />
    <script>var itemid = ''; document.onclick = function (e) { itemid = e.target.getAttribute('itemid') || itemid; };</script>
    <a href="BookBorrowLend.aspx" target="_blank">借书</a>
    <a href="#" onclick="window.open('BookBorrowReturn.aspx?ItemID=' + itemid)">还书</a>
  </form>
</body>
</html>
