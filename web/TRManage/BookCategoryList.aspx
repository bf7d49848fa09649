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
  </form>
</body>
</html>
