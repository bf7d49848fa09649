<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.BookMain" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BookMain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="BookList.aspx">图书管理</a>
    <a href="BookCategoryList.aspx">图书类别</a>
    <a href="TR_BookBorrowList.aspx">借书管理</a>
  </form>
</body>
</html>
